namespace Zentevik.LanmeBex.DataSDK.Resources
{
	/// <summary>
	/// Display names of the events, by MonitorEventType name.
	/// </summary>
	public class EventNameRM : RM
	{
		public EventNameRM() : base("Zentevik.LanmeBex.DataSDK.Resources.EventNames")
		{
		}
	}
}
