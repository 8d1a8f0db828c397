/*
 * Measurement whose constructor passes value and unit to the base with the type fixed to temp.
 */
using Zentevik.LanmeBex.DataSDK;
using Zentevik.LanmeBex.DataSDK.Impl;

namespace Zentevik.LanmeBex.Common
{
	public class TemperatureMeasurement : Measurement
	{
		public TemperatureMeasurement(decimal v, MeasurementUnit u) : base(v, u, MeasurementType.temp) { }
	}
}
