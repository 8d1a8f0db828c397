namespace Zentevik.LanmeBex.DataSDK.Common
{
	/// <summary>
	/// Reads values out of a byte array least significant byte first; subclasses pick another order.
	/// </summary>
	public class ByteBuffer
	{
		protected readonly byte[] mData;

		public ByteBuffer(byte[] data)
		{
			mData = data;
		}

		/// <summary>
		/// The size bytes at offset, least significant first.
		/// </summary>
		protected virtual ulong GetBits(int offset, int size)
		{
			ulong v = 0;
			for (int i = size - 1; i >= 0; i--)
			{
				v = (v << 8) | mData[offset + i];
			}
			return v;
		}

		public void GetValueAt(int offset, out short value)
		{
			value = (short)GetBits(offset, 2);
		}

		public void GetValueAt(int offset, out ushort value)
		{
			value = (ushort)GetBits(offset, 2);
		}

		public void GetValueAt(int offset, out int value)
		{
			value = (int)GetBits(offset, 4);
		}
	}
}
