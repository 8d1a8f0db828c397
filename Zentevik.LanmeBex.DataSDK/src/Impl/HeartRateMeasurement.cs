/*
 * A decimal-valued Measurement typed as hr; HeartRate takes a short instead.
 */
namespace Zentevik.LanmeBex.DataSDK.Impl
{
	public class HeartRateMeasurement : Measurement
	{
		public HeartRateMeasurement(decimal v, MeasurementUnit u) : base(v, u, MeasurementType.hr) { }
	}
}
