namespace Zentevik.LanmeBex.DataSDK.Impl
{
	internal class ECGStatusEvent : MonitorEvent
	{
		public ECGStatusEvent(MonitorEventType t) { throw new NotImplementedYetException(); }
	}
}
