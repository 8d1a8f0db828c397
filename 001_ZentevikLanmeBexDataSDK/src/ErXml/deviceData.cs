namespace Zentevik.LanmeBex.DataSDK.ErXml
{
	public class deviceData
	{
		public deviceDataDeviceInfo deviceInfo;
		public deviceDataUse use;
	}
}
