namespace Zentevik.LanmeBex.DataSDK.Impl
{
	public class SpO2 : Measurement
	{
		public SpO2(short v, MeasurementUnit u) : base(v, u, default(MeasurementType)) { throw new NotImplementedYetException(); }
	}
}
