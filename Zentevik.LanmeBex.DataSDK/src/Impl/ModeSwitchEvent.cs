namespace Zentevik.LanmeBex.DataSDK.Impl
{
	/// <summary>
	/// A switch of the device's operating mode.
	/// </summary>
	internal class ModeSwitchEvent : MonitorEvent
	{
		public ModeSwitchEvent(MonitorEventType t) : base(t)
		{
		}
	}
}
