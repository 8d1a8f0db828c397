using System.IO;

namespace Zentevik.LanmeBex.DataSDK.HS1
{
	internal class CMCDataFile : FileHeader
	{
		public CMCDataFile(Stream s) : base(s) { throw new NotImplementedYetException(); }
		public int StartTime { get; }
		public int DataLength { get; }
	}
}
