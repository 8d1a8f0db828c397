namespace Zentevik.LanmeBex.DataSDK.Impl
{
	internal class UnknownEvent : MonitorEvent
	{
		public UnknownEvent(string description) { throw new NotImplementedYetException(); }
	}
}
