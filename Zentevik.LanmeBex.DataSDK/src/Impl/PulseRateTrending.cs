/*
 * Builds pulse-rate trend entries on VitalTrending; the factory wraps a decimal value and unit in
 * a PulseRateMeasurement and passes it with msec to the base.
 */
using Zentevik.LanmeBex.DataSDK.ErXml;

namespace Zentevik.LanmeBex.DataSDK.Impl {
	internal class
	  PulseRateTrending : VitalTrending, IPulseRateTrending
	  {
		  public
			PulseRateTrending(int msec, PulseRateMeasurement v)
			: base(msec, v) { }

		  public static PulseRateTrending
			factory(int msec, decimal v, MeasurementUnit u) {
			  return new PulseRateTrending(msec, new PulseRateMeasurement(v, u));
		  }
	  }
}
