namespace Zentevik.LanmeBex.DataSDK.Impl
{
	/// <summary>
	/// A battery warning event.
	/// </summary>
	internal class BatteryStatusEvent : MonitorEvent
	{
		public BatteryStatusEvent(MonitorEventType t) : base(t)
		{
		}
	}
}
