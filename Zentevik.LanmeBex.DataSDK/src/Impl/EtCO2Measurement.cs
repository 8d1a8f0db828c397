/*
 * A Measurement with a decimal value and unit, typed as etco2.
 */
namespace Zentevik.LanmeBex.DataSDK.Impl
{
	public class EtCO2Measurement : Measurement
	{
		public EtCO2Measurement(decimal v, MeasurementUnit u) : base(v, u, MeasurementType.etco2) { }
	}
}
