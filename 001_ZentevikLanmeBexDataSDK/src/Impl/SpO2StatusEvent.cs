namespace Zentevik.LanmeBex.DataSDK.Impl
{
	internal class SpO2StatusEvent : MonitorEvent
	{
		public SpO2StatusEvent(MonitorEventType t) { throw new NotImplementedYetException(); }
	}
}
