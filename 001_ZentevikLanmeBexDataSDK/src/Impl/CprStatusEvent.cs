namespace Zentevik.LanmeBex.DataSDK.Impl
{
	internal class CprStatusEvent : MonitorEvent
	{
		public CprStatusEvent(MonitorEventType evt_type) { throw new NotImplementedYetException(); }
	}
}
