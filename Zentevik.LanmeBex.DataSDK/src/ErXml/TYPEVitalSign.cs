using System.Xml.Serialization;

namespace Zentevik.LanmeBex.DataSDK.ErXml
{
	/// <summary>
	/// eventList/vs: one vital sign reading, its kind in type, taken at time ms into the case,
	/// with its value and the MeasurementUnit name of its unit.
	/// </summary>
	public class TYPEVitalSign
	{
		[XmlAttribute(DataType = "NCName")]
		public string type;
		[XmlAttribute]
		public int time;
		[XmlAttribute]
		public decimal value;
		[XmlAttribute]
		public string unit;
	}
}
