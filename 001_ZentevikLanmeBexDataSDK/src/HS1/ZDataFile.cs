using System.IO;

namespace Zentevik.LanmeBex.DataSDK.HS1
{
	internal class ZDataFile : FileHeader
	{
		public ZDataFile(Stream s) : base(s) { throw new NotImplementedYetException(); }
		public int StartTime { get; }
		public int DataLength { get; }
	}
}
