namespace Zentevik.LanmeBex.DataSDK.Impl
{
	internal class PrinterEvent : MonitorEvent
	{
		public PrinterEvent(MonitorEventType t) { throw new NotImplementedYetException(); }
	}
}
