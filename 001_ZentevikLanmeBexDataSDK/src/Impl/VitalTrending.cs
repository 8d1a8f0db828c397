namespace Zentevik.LanmeBex.DataSDK.Impl
{
	public class VitalTrending : ITrending
	{
		public VitalTrending(int msec, Measurement v) { throw new NotImplementedYetException(); }
		public VitalTrending(int msec, Measurement v, int n_samples) { throw new NotImplementedYetException(); }
		public int Milliseconds { get; }
	}
}
