namespace Zentevik.LanmeBex.DataSDK.Impl
{
	public class DeviceInfo : IDeviceInfo
	{
		protected string mDeviceName;
		protected string mModel;
		protected string mSerialNumber;
		protected string mHardwareVersion;
		protected string mSoftwareVersion;
		protected string mLanguage;
		public string Model { get; }
		public string DeviceName { get; }
		public string SerialNumber { get; }
	}
}
