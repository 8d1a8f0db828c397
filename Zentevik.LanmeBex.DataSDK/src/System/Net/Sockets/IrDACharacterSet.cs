/*
 * IrDA character set codes: ASCII 0, ISO 8859 variants 0x01 to 0x08, Unicode 0xFF.
 */
namespace System.Net.Sockets
{
	public enum IrDACharacterSet
	{
		ASCII 				= 0x00,
		ISO8859Latin1 		= 0x01,
		ISO8859Latin2 		= 0x02,
		ISO8859Latin3 		= 0x03,
		ISO8859Latin4 		= 0x04,
		ISO8859Cyrillic 	= 0x05,
		ISO8859Arabic 		= 0x06,
		ISO8859Greek 		= 0x07,
		ISO8859Hebrew 		= 0x08,
		Unicode 			= 0xFF
	}
}
