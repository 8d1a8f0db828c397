using System;
using System.IO;

namespace Zentevik.LanmeBex.DataSDK.Impl
{
	public class AncillaryFile
	{
		public AncillaryFile() { throw new NotImplementedYetException(); }
		public bool? WithPediatricPads { get; set; }
		public void SetRealStartTime(DateTime t, TimestampType type) { throw new NotImplementedYetException(); }
		public void Serialize(Stream s) { throw new NotImplementedYetException(); }
	}
}
