/*
 * Measured quantities with no explicit values, so energy is 0 and temp 13.
 */
namespace Zentevik.LanmeBex.DataSDK
{
	public enum MeasurementType
	{
		energy,
		hrHiLimit,
		hrLowLimit,
		ptImpedance,
		spo2LowLimit,
		ventInflationTime,
		ventVolumeZ,
		hr,
		pr,
		spo2,
		etco2,
		cpp,
		resp,
		temp,
	}
}
