namespace Zentevik.LanmeBex.DataSDK.Impl
{
	internal class ShockEventCollection
	{
		public static explicit operator ShockEventCollection(MonitorEventCollection events) { throw new NotImplementedYetException(); }
		public int FirstAfter(int msec) { throw new NotImplementedYetException(); }
		public IShockEvent this[int index] { get { throw new NotImplementedYetException(); } }
	}
}
