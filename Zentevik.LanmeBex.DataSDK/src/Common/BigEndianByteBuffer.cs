namespace Zentevik.LanmeBex.DataSDK.Common
{
	/// <summary>
	/// A ByteBuffer whose values are stored most significant byte first.
	/// </summary>
	public class BigEndianByteBuffer : ByteBuffer
	{
		public BigEndianByteBuffer(byte[] data) : base(data) { }

		protected override ulong GetBits(int offset, int size)
		{
			ulong v = 0;
			for (int i = 0; i < size; i++)
			{
				v = (v << 8) | mData[offset + i];
			}
			return v;
		}
	}
}
