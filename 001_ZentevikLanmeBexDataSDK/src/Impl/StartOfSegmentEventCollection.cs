namespace Zentevik.LanmeBex.DataSDK.Impl
{
	internal class StartOfSegmentEventCollection
	{
		public static explicit operator StartOfSegmentEventCollection(MonitorEventCollection events) { throw new NotImplementedYetException(); }
		public int Count { get; }
		public IStartOfSegmentEvent this[int index] { get { throw new NotImplementedYetException(); } }
	}
}
