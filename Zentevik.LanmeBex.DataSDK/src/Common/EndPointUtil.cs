using System.Net;

using Zentevik.LanmeBex.DataSDK.IrDA;

namespace Zentevik.LanmeBex.DataSDK.Common
{
	public static class EndPointUtil
	{
		/// <summary>
		/// True when both end points are on one device: the same IP address whatever the port, or
		/// the same IrDA device id whatever the service, the all-zero id standing for any device.
		/// </summary>
		public static bool SameDevice(EndPoint ep1, EndPoint ep2)
		{
			IPEndPoint ip1 = ep1 as IPEndPoint;
			IPEndPoint ip2 = ep2 as IPEndPoint;
			if (ip1 != null && ip2 != null)
			{
				return ip1.Address.Equals(ip2.Address);
			}

			IrDAEndPoint ir1 = ep1 as IrDAEndPoint;
			IrDAEndPoint ir2 = ep2 as IrDAEndPoint;
			if (ir1 != null && ir2 != null)
			{
				IrDADeviceID any = new IrDADeviceID();
				IrDADeviceID id1 = new IrDADeviceID(ir1.DeviceID);
				IrDADeviceID id2 = new IrDADeviceID(ir2.DeviceID);
				return id1.Equals(id2) || id1.Equals(any) || id2.Equals(any);
			}
			return false;
		}
	}
}
