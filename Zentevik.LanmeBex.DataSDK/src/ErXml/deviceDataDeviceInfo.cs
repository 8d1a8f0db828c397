namespace Zentevik.LanmeBex.DataSDK.ErXml
{
	/// <summary>
	/// deviceData/deviceInfo: the device's identity, one child element a field.
	/// </summary>
	public class deviceDataDeviceInfo
	{
		public string deviceName;
		public string model;
		public string serialNumber;
		public string hardwareVersion;
		public string softwareVersion;
		public string language;
	}
}
