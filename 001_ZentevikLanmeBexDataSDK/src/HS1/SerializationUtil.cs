using System;
using System.IO;

namespace Zentevik.LanmeBex.DataSDK.HS1
{
	internal static class SerializationUtil
	{
		public static string DeserializeAsciiString(byte[] buf, ref int offset, int length) { throw new NotImplementedYetException(); }
		public static object DeserializeEnum(Type enum_type, byte[] buf, ref int offset) { throw new NotImplementedYetException(); }
		public static void Serialize(Stream s, string value, int length) { throw new NotImplementedYetException(); }
	}
}
