using System.Xml.Serialization;

namespace Zentevik.LanmeBex.DataSDK.ErXml
{
	/// <summary>
	/// Root of an event file: the case's events (evt) and vital sign readings (vs).
	/// </summary>
	[XmlRoot("eventList")]
	public class eventList
	{
		[XmlElement("evt")]
		public eventListEvt[] evt;
		[XmlElement("vs")]
		public TYPEVitalSign[] vs;
	}
}
