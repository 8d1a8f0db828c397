namespace Zentevik.LanmeBex.DataSDK.Impl
{
	internal class ModeSwitchEvent : MonitorEvent
	{
		public ModeSwitchEvent(MonitorEventType t) { throw new NotImplementedYetException(); }
	}
}
