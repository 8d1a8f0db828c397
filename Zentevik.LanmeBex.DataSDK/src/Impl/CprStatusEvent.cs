namespace Zentevik.LanmeBex.DataSDK.Impl
{
	/// <summary>
	/// A CPR feedback state (a prompt shown or removed, a sensor state) told by its type alone.
	/// </summary>
	internal class CprStatusEvent : MonitorEvent
	{
		public CprStatusEvent(MonitorEventType evt_type)
			: base(evt_type)
		{
		}
	}
}
