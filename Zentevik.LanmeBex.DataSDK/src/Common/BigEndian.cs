/*
 * Converts integers to and from bytes, most significant byte first. GetBytes returns a new array
 * of two or four bytes. The signed forms go through the unsigned ones and keep the same bits, so
 * short -1 becomes FF FF.
 */
namespace Zentevik.LanmeBex.DataSDK.Common
{
	/// <summary>
	/// Big-endian (network order) conversions; the To* forms advance offset past the value read.
	/// </summary>
	public static class BigEndian
	{
		public static byte[] GetBytes(short v)
		{
			return GetBytes((ushort)v);
		}

		public static byte[] GetBytes(ushort v)
		{
			return new byte[] { (byte)(v >> 8), (byte)v };
		}

		public static byte[] GetBytes(uint v)
		{
			return new byte[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v };
		}

		public static short ToInt16(byte[] buf, ref int offset)
		{
			return (short)ToUInt16(buf, ref offset);
		}

		public static ushort ToUInt16(byte[] buf, ref int offset)
		{
			// Bytes 12 34 at offset give 0x1234, and offset moves on by two.
			ushort v = (ushort)((buf[offset] << 8) | buf[offset + 1]);
			offset += 2;
			return v;
		}

		public static ushort ToUInt16(byte[] buf)
		{
			int offset = 0;
			return ToUInt16(buf, ref offset);
		}

		public static int ToInt32(byte[] buf, ref int offset)
		{
			return (int)ToUInt32(buf, ref offset);
		}

		public static uint ToUInt32(byte[] buf, ref int offset)
		{
			uint v = ((uint)buf[offset] << 24) | ((uint)buf[offset + 1] << 16) | ((uint)buf[offset + 2] << 8) | buf[offset + 3];
			offset += 4;
			return v;
		}
	}
}
