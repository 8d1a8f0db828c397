namespace Zentevik.LanmeBex.DataSDK.ErXml
{
	/// <summary>
	/// deviceData/deviceInfo: the device's name, model and serial number, as child elements.
	/// </summary>
	public class deviceDataDeviceInfo
	{
		public string deviceName;
		public string model;
		public string serialNumber;
	}
}
