using Zentevik.LanmeBex.DataSDK.HS1;

namespace Zentevik.LanmeBex.DataSDK.Common
{
	public class BigEndianByteBuffer : ByteBuffer
	{
		public BigEndianByteBuffer(byte[] data) { throw new NotImplementedYetException(); }
	}
}
