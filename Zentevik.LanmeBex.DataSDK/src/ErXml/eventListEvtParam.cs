using System.Xml.Serialization;

namespace Zentevik.LanmeBex.DataSDK.ErXml
{
	/// <summary>
	/// eventList/evt/param: a flag (type only), a named value (type and value) or a measurement
	/// (type, value and unit, the MeasurementType and MeasurementUnit names). Values are written
	/// in the invariant culture.
	/// </summary>
	public class eventListEvtParam
	{
		[XmlAttribute(DataType = "NCName")]
		public string type;
		[XmlAttribute]
		public string value;
		[XmlAttribute]
		public string unit;
	}
}
