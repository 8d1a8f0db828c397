using Zentevik.LanmeBex.DataSDK.Impl;
using Zentevik.LanmeBex.DataSDK.ErXml;

namespace Zentevik.LanmeBex.DataSDK.ErXmlDevice
{
	public class ErXmlDeviceInfo : DeviceInfo
	{
		public ErXmlDeviceInfo(deviceDataDeviceInfo device_info) { throw new NotImplementedYetException(); }
	}
}
