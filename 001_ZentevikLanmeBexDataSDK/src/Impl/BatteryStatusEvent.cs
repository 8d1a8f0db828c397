namespace Zentevik.LanmeBex.DataSDK.Impl
{
	internal class BatteryStatusEvent : MonitorEvent
	{
		public BatteryStatusEvent(MonitorEventType t) { throw new NotImplementedYetException(); }
	}
}
