namespace Zentevik.LanmeBex.DataSDK.Impl
{
	internal class AnalysisEvent : MonitorEvent
	{
		public AnalysisEvent(MonitorEventType t) { throw new NotImplementedYetException(); }
	}
}
