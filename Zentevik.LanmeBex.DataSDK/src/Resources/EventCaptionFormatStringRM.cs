namespace Zentevik.LanmeBex.DataSDK.Resources
{
	/// <summary>
	/// Caption formats of the events whose caption shows a value, by MonitorEventType name.
	/// </summary>
	public class EventCaptionFormatStringRM : RM
	{
		public EventCaptionFormatStringRM() : base("Zentevik.LanmeBex.DataSDK.Resources.EventCaptionFormatStrings")
		{
		}
	}
}
