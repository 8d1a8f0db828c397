using Zentevik.LanmeBex.DataSDK.ErXml;
using Zentevik.LanmeBex.DataSDK.ErXmlDevice;
using Zentevik.LanmeBex.DataSDK.Impl;

namespace Zentevik.LanmeBex.DataSDK.MRx
{
	/// <summary>
	/// The MRx event classes by event type; other types decode as the base decodes them, and
	/// vital signs become trends.
	/// </summary>
	internal sealed class MRxEventParser : ErXmlDeviceEventParser
	{
		protected override IMonitorEvent DecodeEvt(MonitorEventType evt_type, eventListEvt evt)
		{
			switch (evt_type)
			{
				case MonitorEventType.powerCycleOff:
				case MonitorEventType.powerCycleOn:
					return new PowerCycleEvent(evt_type);
				case MonitorEventType.cprVentEvent:
					return new MRxCprVentilationEvent(evt);
				case MonitorEventType.cprCompEvent:
					return new CprCompressionEvent(evt);
				case MonitorEventType.ecg12LeadAcquired:
					return new TwelveLeadDataAcquiredEvent(evt_type, FileName(evt));
				case MonitorEventType.ecg12LeadDeleted:
					return new TwelveLeadDataDeletedEvent(evt_type, FileName(evt));
				default:
					return base.DecodeEvt(evt_type, evt);
			}
		}

		/// <summary>
		/// The value of the evt's fileName param, or null.
		/// </summary>
		private static string FileName(eventListEvt evt)
		{
			if (evt.param != null)
			{
				foreach (eventListEvtParam p in evt.param)
				{
					if (p.type == "fileName")
					{
						return p.value;
					}
				}
			}
			return null;
		}
	}
}
