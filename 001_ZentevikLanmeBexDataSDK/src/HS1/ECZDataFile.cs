using System.IO;

namespace Zentevik.LanmeBex.DataSDK.HS1
{
	internal class ECZDataFile
	{
		public ECZDataFile(Stream s) { throw new NotImplementedYetException(); }
	}
}
