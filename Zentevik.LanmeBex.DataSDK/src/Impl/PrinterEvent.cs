namespace Zentevik.LanmeBex.DataSDK.Impl
{
	/// <summary>
	/// A printer event.
	/// </summary>
	internal class PrinterEvent : MonitorEvent
	{
		public PrinterEvent(MonitorEventType t) : base(t)
		{
		}
	}
}
