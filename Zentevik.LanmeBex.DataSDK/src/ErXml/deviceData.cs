using System.Xml.Serialization;

namespace Zentevik.LanmeBex.DataSDK.ErXml
{
	/// <summary>
	/// Root of a case's index file (Index.xml): the recording device and the use it recorded.
	/// </summary>
	[XmlRoot("deviceData")]
	public class deviceData
	{
		public deviceDataDeviceInfo deviceInfo;
		public deviceDataUse use;
	}
}
