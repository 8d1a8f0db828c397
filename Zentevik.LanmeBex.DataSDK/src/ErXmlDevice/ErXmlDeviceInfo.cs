using Zentevik.LanmeBex.DataSDK.Impl;
using Zentevik.LanmeBex.DataSDK.ErXml;

namespace Zentevik.LanmeBex.DataSDK.ErXmlDevice
{
	/// <summary>
	/// The recording device as the index file (deviceData/deviceInfo) names it.
	/// </summary>
	public class ErXmlDeviceInfo : DeviceInfo
	{
		public ErXmlDeviceInfo(deviceDataDeviceInfo device_info)
		{
			mDeviceName = device_info.deviceName;
			mModel = device_info.model;
			mSerialNumber = device_info.serialNumber;
			mHardwareVersion = device_info.hardwareVersion;
			mSoftwareVersion = device_info.softwareVersion;
			mLanguage = device_info.language;
		}
	}
}
