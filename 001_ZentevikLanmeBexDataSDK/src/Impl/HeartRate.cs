namespace Zentevik.LanmeBex.DataSDK.Impl
{
	public class HeartRate : Measurement
	{
		public HeartRate(short v, MeasurementUnit u) : base(v, u, default(MeasurementType)) { throw new NotImplementedYetException(); }
	}
}
