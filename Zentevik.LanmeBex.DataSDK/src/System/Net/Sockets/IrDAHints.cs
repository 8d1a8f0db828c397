/*
 * Bit flags for IrDA device hints that combine with bitwise OR, so Computer | OBEX is 0x2004.
 * None, zero, means no hint bit is set.
 */
using System;

namespace System.Net.Sockets
{
	[Flags]
	[Serializable]
	public enum IrDAHints
	{
        None            = 0x00000000,
        PnP             = 0x00000001,
        PdaAndPalmtop   = 0x00000002,
        Computer        = 0x00000004,
        Printer         = 0x00000008,
        Modem           = 0x00000010,
        Fax             = 0x00000020,
        LanAccess       = 0x00000040,
        Telephony       = 0x00000100,
        FileServer      = 0x00000200,
        IrCOMM          = 0x00000400,
        OBEX            = 0x00002000
    }
}
