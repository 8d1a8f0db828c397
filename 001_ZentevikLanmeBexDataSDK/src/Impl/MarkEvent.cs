namespace Zentevik.LanmeBex.DataSDK.Impl
{
	internal class MarkEvent : MonitorEvent
	{
		public MarkEvent(string mark) { throw new NotImplementedYetException(); }
	}
}
