using System.IO;

namespace Zentevik.LanmeBex.DataSDK.TwelveLead
{
	public static class Reader12
	{
		public static IData12 Load(Stream s) { throw new NotImplementedYetException(); }
	}
}
