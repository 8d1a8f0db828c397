namespace Zentevik.LanmeBex.DataSDK.Impl
{
	internal class PacerActiveEvent : MonitorEvent
	{
		public PacerActiveEvent(MonitorEventType t, bool demand, short pacing_rate, short pacing_current) { throw new NotImplementedYetException(); }
	}
}
