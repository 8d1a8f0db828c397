/*
 * Measurement whose constructor fixes the type to MeasurementType.resp and passes the caller's
 * value and unit to the base.
 */
using Zentevik.LanmeBex.DataSDK;
using Zentevik.LanmeBex.DataSDK.Impl;

namespace Zentevik.LanmeBex.Common
{
	public class RespiratoryRateMeasurement : Measurement
	{
		public RespiratoryRateMeasurement(decimal v, MeasurementUnit u) : base(v, u, MeasurementType.resp) { }
	}
}
