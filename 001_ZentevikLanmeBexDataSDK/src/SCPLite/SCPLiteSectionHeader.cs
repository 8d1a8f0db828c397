using System.IO;

namespace Zentevik.LanmeBex.DataSDK.SCPLite
{
	internal class SCPLiteSectionHeader
	{
		public SCPLiteSectionHeader(Stream s) { throw new NotImplementedYetException(); }
	}
}
