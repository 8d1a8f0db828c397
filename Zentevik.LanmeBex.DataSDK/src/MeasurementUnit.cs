/*
 * Measurement units with no explicit values, so mV is 0 and degC 8.
 */
namespace Zentevik.LanmeBex.DataSDK
{
	public enum MeasurementUnit
	{
		mV,
		bpm,
		joules,
		microAmp,
		ohms,
		percent,
		mmHg,
		rpm,
		degC,
	}
}
