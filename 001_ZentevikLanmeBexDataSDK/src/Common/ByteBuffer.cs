namespace Zentevik.LanmeBex.DataSDK.Common
{
	public class ByteBuffer
	{
		public void GetValueAt(int offset, out short value) { throw new NotImplementedYetException(); }
		public void GetValueAt(int offset, out ushort value) { throw new NotImplementedYetException(); }
		public void GetValueAt(int offset, out int value) { throw new NotImplementedYetException(); }
	}
}
