namespace Zentevik.LanmeBex.DataSDK.Impl
{
	public class EtCO2Measurement : Measurement
	{
		public EtCO2Measurement(decimal v, MeasurementUnit u) : base(v, u, default(MeasurementType)) { throw new NotImplementedYetException(); }
	}
}
