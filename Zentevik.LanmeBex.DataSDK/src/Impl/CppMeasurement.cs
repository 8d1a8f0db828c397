/*
 * A Measurement fixed to the cpp type, holding the given value and unit.
 */
namespace Zentevik.LanmeBex.DataSDK.Impl
{
	public class CppMeasurement : Measurement
	{
		public CppMeasurement(decimal v, MeasurementUnit u) : base(v, u, MeasurementType.cpp) { }
	}
}
