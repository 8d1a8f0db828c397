namespace Zentevik.LanmeBex.DataSDK.Impl
{
	/// <summary>
	/// An SpO2 reading of an event.
	/// </summary>
	public class SpO2 : Measurement
	{
		public SpO2(short v, MeasurementUnit u) : base(v, u, MeasurementType.spo2)
		{
		}
	}
}
