namespace Zentevik.LanmeBex.DataSDK.ErXml
{
	public class deviceDataDeviceInfo
	{
		public string deviceName;
	}
}
