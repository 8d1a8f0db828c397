using Zentevik.LanmeBex.DataSDK.HS1;

namespace Zentevik.LanmeBex.DataSDK.Common
{
	public static class AsciiEncoderUtil
	{
		public static string GetStringNoNullCharTrimmed(byte[] data, int offset, int length) { throw new NotImplementedYetException(); }
		public static string GetStringNoNullChar(byte[] data) { throw new NotImplementedYetException(); }
	}
}
