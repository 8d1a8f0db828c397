namespace Zentevik.LanmeBex.DataSDK.Impl
{
	internal class AnalysisResultEvent : MonitorEvent
	{
		public AnalysisResultEvent(MonitorEventType t, string result) { throw new NotImplementedYetException(); }
	}
}
