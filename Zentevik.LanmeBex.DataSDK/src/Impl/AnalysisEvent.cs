namespace Zentevik.LanmeBex.DataSDK.Impl
{
	/// <summary>
	/// An ECG analysis event: analysis window start, analysis complete or a CPR period start.
	/// </summary>
	internal class AnalysisEvent : MonitorEvent
	{
		public AnalysisEvent(MonitorEventType t) : base(t)
		{
		}
	}
}
