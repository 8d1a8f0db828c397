namespace Zentevik.LanmeBex.DataSDK.Impl
{
	internal class PacerEvent : MonitorEvent
	{
		public PacerEvent(MonitorEventType t) { throw new NotImplementedYetException(); }
	}
}
