using System.IO;

namespace Zentevik.LanmeBex.DataSDK.Common
{
	public static class IoUtil
	{
		public static int Read(Stream s, byte[] buf) { throw new NotImplementedYetException(); }
		public static void Copy(Stream src, Stream dest) { throw new NotImplementedYetException(); }
		public static string ReplaceFileExtension(string path, string new_ext) { throw new NotImplementedYetException(); }
		public static void Seek(Stream s, int offset) { throw new NotImplementedYetException(); }
	}
}
