using System.IO;

namespace Zentevik.LanmeBex.DataSDK.ErXml
{
	public static class Deserializer
	{
		public static T Deserialize<T>(Stream s) { throw new NotImplementedYetException(); }
	}
}
