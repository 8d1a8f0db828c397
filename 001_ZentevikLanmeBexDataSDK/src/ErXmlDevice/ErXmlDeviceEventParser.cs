using Zentevik.LanmeBex.DataSDK.ErXml;

namespace Zentevik.LanmeBex.DataSDK.ErXmlDevice
{
	public abstract class ErXmlDeviceEventParser : IEventParser
	{
		protected IMonitorEvent DecodeQcprStatusEvent(MonitorEventType evt_type, eventListEvt evt) { throw new NotImplementedYetException(); }
		protected IMonitorEvent DefaultEvtDecode(MonitorEventType evt_type, eventListEvt evt) { throw new NotImplementedYetException(); }
		protected virtual IMonitorEvent DecodeEvt(MonitorEventType evt_type, eventListEvt evt) { throw new NotImplementedYetException(); }
		protected virtual ITrending DecodeVs(TYPEVitalSign vs) { throw new NotImplementedYetException(); }
	}
}
