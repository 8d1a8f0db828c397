namespace Zentevik.LanmeBex.DataSDK.Impl
{
	/// <summary>
	/// A status event of the SpO2 sharing.
	/// </summary>
	internal class SpO2StatusEvent : MonitorEvent
	{
		public SpO2StatusEvent(MonitorEventType t) : base(t)
		{
		}
	}
}
