namespace Zentevik.LanmeBex.DataSDK.Impl
{
	/// <summary>
	/// A pacing event without data: end of pacing or burst pacing.
	/// </summary>
	internal class PacerEvent : MonitorEvent
	{
		public PacerEvent(MonitorEventType t) : base(t)
		{
		}
	}
}
