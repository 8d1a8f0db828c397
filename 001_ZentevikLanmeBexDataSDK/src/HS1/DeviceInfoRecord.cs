using System.IO;

namespace Zentevik.LanmeBex.DataSDK.HS1
{
	internal class DeviceInfoRecord
	{
		public DeviceInfoRecord() { throw new NotImplementedYetException(); }
		public DeviceInfoRecord(byte[] buf, ref int offset) { throw new NotImplementedYetException(); }
		public string DeviceId { get; }
		public string ModelNum { get; }
		public string SerialNum { get; }
		public string HwRev { get; }
		public string CodeRev { get; }
		public string Language { get; }
		public void Serialize(Stream s) { throw new NotImplementedYetException(); }
	}
}
