using System.IO;

namespace Zentevik.LanmeBex.DataSDK.HS1
{
	internal class RecordHeader
	{
		public uint ElapsedSeconds { get; }
		public RecordHeader(CdrSystemEventType op_code, ushort data_size) { throw new NotImplementedYetException(); }
		public RecordHeader(byte[] buf, ref int offset) { throw new NotImplementedYetException(); }
		public ushort DataSize { get; }
		public CdrSystemEventType OpCode { get; }
		public void Serialize(Stream s) { throw new NotImplementedYetException(); }
	}
}
