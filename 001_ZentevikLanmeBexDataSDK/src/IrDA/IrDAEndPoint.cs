using System.Net;

namespace Zentevik.LanmeBex.DataSDK.IrDA
{
	public class IrDAEndPoint : EndPoint
	{
		public IrDAEndPoint(byte[] device_id, string service_name) { throw new NotImplementedYetException(); }
		public byte[] DeviceID { get; }
	}
}
