namespace Zentevik.LanmeBex.DataSDK.IrDA
{
	public class IrDADeviceID
	{
		public IrDADeviceID() { throw new NotImplementedYetException(); }
		public IrDADeviceID(byte[] id) { throw new NotImplementedYetException(); }
		public byte[] ID { get; }
	}
}
