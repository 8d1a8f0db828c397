namespace Zentevik.LanmeBex.DataSDK.Impl
{
	/// <summary>
	/// A heart rate reading of an event.
	/// </summary>
	public class HeartRate : Measurement
	{
		public HeartRate(short v, MeasurementUnit u) : base(v, u, MeasurementType.hr)
		{
		}
	}
}
