using System.IO;

namespace Zentevik.LanmeBex.DataSDK.SCPLite
{
	internal class SCPLiteEventBuffer
	{
		public SCPLiteEventBuffer(Stream s) { throw new NotImplementedYetException(); }
		public ushort EventId { get; }
		public int ElapsedTime { get; }
		public byte[] GetData() { throw new NotImplementedYetException(); }
		public byte GetValueAt(int index, out byte value) { throw new NotImplementedYetException(); }
		public short GetValueAt(int index, out short value) { throw new NotImplementedYetException(); }
		public int GetValueAt(int index, out int value) { throw new NotImplementedYetException(); }
		public int GetValueAt(int index, out string value) { throw new NotImplementedYetException(); }
		public int GetValueAt(int index, short length, out byte[] value) { throw new NotImplementedYetException(); }
	}
}
