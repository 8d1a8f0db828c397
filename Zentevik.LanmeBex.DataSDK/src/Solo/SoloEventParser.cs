/*
 * Turns each device event into an event object according to its type: power-cycle events, CPR
 * events that keep their raw parameters, plain CPR status events, and compression events. Any
 * other type first goes to DecodeQcprStatusEvent and, if that yields null, to DefaultEvtDecode.
 * Vital signs are not decoded at all.
 */
using Zentevik.LanmeBex.DataSDK.Impl;
using Zentevik.LanmeBex.DataSDK.ErXml;
using Zentevik.LanmeBex.DataSDK.ErXmlDevice;

namespace Zentevik.LanmeBex.DataSDK.Solo
{
	internal sealed class SoloEventParser : ErXmlDeviceEventParser
	{
		public SoloEventParser()
		{
		}

		protected override IMonitorEvent DecodeEvt(MonitorEventType evt_type, eventListEvt evt)
		{
			IMonitorEvent retval = null;

			switch (evt_type)
			{
				case MonitorEventType.powerCycleOff:
				case MonitorEventType.powerCycleOn:
					retval = new PowerCycleEvent(evt_type);
					break;
				case MonitorEventType.cprSensorMalfunctionInop:
				case MonitorEventType.cprCompLifetimeStat:
				case MonitorEventType.cprSessionSummary:
				case MonitorEventType.postError:
					retval = new SoloCprEvent(evt_type, evt);
					break;
				case MonitorEventType.cprPressDeeperLevel2Removed:
				case MonitorEventType.cprLeaningFeedbackLevel2Removed:
				case MonitorEventType.cprPressFasterRateLevel2Removed:
				case MonitorEventType.cprPressSlowerRateLevel2Removed:
					retval = new CprStatusEvent(evt_type);
					break;
				case MonitorEventType.cprCompEvent:
					retval = new CprCompressionEvent(evt);
					break;
				// Charger and bad-contact events take the same path as the default case.
				case MonitorEventType.charger:
				case MonitorEventType.badContact:
				default:
					retval = DecodeQcprStatusEvent(evt_type, evt);
					if (retval == null)
						retval = DefaultEvtDecode(evt_type, evt);
					break;
			}

			return retval;
		}

		protected override ITrending DecodeVs(TYPEVitalSign vs)
		{
			return null;
		}

	}
}
