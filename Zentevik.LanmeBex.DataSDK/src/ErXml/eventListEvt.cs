using System;
using System.Globalization;
using System.Xml.Serialization;
using Zentevik.LanmeBex.DataSDK.Impl;

namespace Zentevik.LanmeBex.DataSDK.ErXml
{
	/// <summary>
	/// eventList/evt: one event, its MonitorEventType name in type, at time ms into the case,
	/// with its parameters.
	/// </summary>
	public class eventListEvt
	{
		[XmlAttribute(DataType = "NCName")]
		public string type;
		[XmlAttribute]
		public int time;
		[XmlElement("param")]
		public eventListEvtParam[] param;

		/// <summary>
		/// The first param of the measurement's type as a Measurement; null when there is none, or
		/// its value is no decimal or its unit names no MeasurementUnit.
		/// </summary>
		public Measurement GetMRxMeasurementParam(MeasurementType type)
		{
			if (param == null)
				return null;

			foreach (eventListEvtParam p in param)
			{
				if (p.type == type.ToString())
				{
					decimal value;
					if (!decimal.TryParse(p.value, NumberStyles.Number, CultureInfo.InvariantCulture, out value)
						|| p.unit == null || !Enum.IsDefined(typeof(MeasurementUnit), p.unit))
					{
						return null;
					}
					return new Measurement(value, (MeasurementUnit)Enum.Parse(typeof(MeasurementUnit), p.unit), type);
				}
			}
			return null;
		}
	}
}
