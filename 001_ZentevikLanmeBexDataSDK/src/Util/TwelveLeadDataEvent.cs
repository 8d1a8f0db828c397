using Zentevik.LanmeBex.DataSDK.Impl;

namespace Zentevik.LanmeBex.DataSDK.Util
{
	internal class TwelveLeadDataEvent : MonitorEvent
	{
		public TwelveLeadDataEvent(MonitorEventType evt_type, string filename) { throw new NotImplementedYetException(); }
	}
}
