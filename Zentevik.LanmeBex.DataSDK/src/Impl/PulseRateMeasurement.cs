/*
 * A decimal-valued Measurement with unit u, always typed as pr.
 */
namespace Zentevik.LanmeBex.DataSDK.Impl
{
	public class PulseRateMeasurement : Measurement
	{
		public PulseRateMeasurement(decimal v, MeasurementUnit u) : base(v, u, MeasurementType.pr) { }
	}
}
