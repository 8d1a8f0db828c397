namespace Zentevik.LanmeBex.DataSDK.Impl
{
	internal class SpO2AlarmEvent : MonitorEvent
	{
		public SpO2AlarmEvent(SpO2 value, Measurement limit, bool is_high_limit) { throw new NotImplementedYetException(); }
	}
}
