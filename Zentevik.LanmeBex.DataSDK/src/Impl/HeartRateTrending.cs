/*
 * Builds heart-rate trend entries on VitalTrending; the factories wrap a decimal value and unit in
 * a HeartRateMeasurement and pass it with msec to the base.
 */
using Zentevik.LanmeBex.DataSDK.ErXml;

namespace Zentevik.LanmeBex.DataSDK.Impl {
	internal class
	  HeartRateTrending : VitalTrending, IHeartRateTrending
	  {
		  public
			HeartRateTrending(int msec, HeartRateMeasurement v)
			: base(msec, v) { }
		  public
			HeartRateTrending(int msec, HeartRateMeasurement v, int n_samples)
			: base(msec, v, n_samples) { }

		  public static HeartRateTrending
			factory(int msec, decimal v, MeasurementUnit u) {
			  return new HeartRateTrending(msec, new HeartRateMeasurement(v, u));
		  }
		  /// <summary>
		  /// Variant that also forwards n_samples unchanged to the base constructor.
		  /// </summary>
		  public static HeartRateTrending
			factory(int msec, decimal v, MeasurementUnit u, int n_samples) {
			  return new HeartRateTrending(msec, new HeartRateMeasurement(v, u), n_samples);
		  }
	  }
}
