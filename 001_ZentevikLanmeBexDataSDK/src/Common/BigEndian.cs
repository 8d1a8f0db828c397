namespace Zentevik.LanmeBex.DataSDK.Common
{
	public static class BigEndian
	{
		public static byte[] GetBytes(short v) { throw new NotImplementedYetException(); }
		public static byte[] GetBytes(ushort v) { throw new NotImplementedYetException(); }
		public static byte[] GetBytes(uint v) { throw new NotImplementedYetException(); }
		public static short ToInt16(byte[] buf, ref int offset) { throw new NotImplementedYetException(); }
		public static ushort ToUInt16(byte[] buf, ref int offset) { throw new NotImplementedYetException(); }
		public static ushort ToUInt16(byte[] buf) { throw new NotImplementedYetException(); }
		public static int ToInt32(byte[] buf, ref int offset) { throw new NotImplementedYetException(); }
		public static uint ToUInt32(byte[] buf, ref int offset) { throw new NotImplementedYetException(); }
	}
}
