using System;
using Zentevik.LanmeBex.Common;
using Zentevik.LanmeBex.DataSDK.ErXml;
using Zentevik.LanmeBex.DataSDK.Impl;

namespace Zentevik.LanmeBex.DataSDK.ErXmlDevice
{
	/// <summary>
	/// Base of the device event parsers: an evt's type name (ignoring case) picks its event class
	/// in DecodeEvt; a vs whose type and unit name a MeasurementType and MeasurementUnit becomes the
	/// trend of that sign in DecodeVs.
	/// </summary>
	public abstract class ErXmlDeviceEventParser : IEventParser
	{
		public IMonitorEvent DecodeEvent(DateTime epoch, eventListEvt evt)
		{
			MonitorEventType evt_type;
			if (evt.type == null || !Enum.TryParse(evt.type, true, out evt_type))
			{
				evt_type = MonitorEventType.unknown;
			}
			IMonitorEvent ev = DecodeEvt(evt_type, evt);
			IMonitorEvent_Internal ev_internal = ev as IMonitorEvent_Internal;
			if (ev_internal != null)
			{
				ev_internal.SetEventData(epoch, evt.time, null, evt.type);
			}
			return ev;
		}

		public ITrending DecodeVitalSign(DateTime epoch, TYPEVitalSign vs)
		{
			ITrending trending = DecodeVs(vs);
			ITrending_Internal trending_internal = trending as ITrending_Internal;
			if (trending_internal != null)
			{
				trending_internal.Epoch = epoch;
			}
			return trending;
		}

		/// <summary>
		/// A CPR feedback prompt shown or removed as a CprStatusEvent; null for other types.
		/// </summary>
		protected IMonitorEvent DecodeQcprStatusEvent(MonitorEventType evt_type, eventListEvt evt)
		{
			switch (evt_type)
			{
				case MonitorEventType.cprPressDeeperLevel2:
				case MonitorEventType.cprLeaningFeedbackLevel2:
				case MonitorEventType.cprPressFasterRateLevel2:
				case MonitorEventType.cprPressSlowerRateLevel2:
				case MonitorEventType.cprPressDeeperLevel2Removed:
				case MonitorEventType.cprLeaningFeedbackLevel2Removed:
				case MonitorEventType.cprPressFasterRateLevel2Removed:
				case MonitorEventType.cprPressSlowerRateLevel2Removed:
					return new CprStatusEvent(evt_type);
				default:
					return null;
			}
		}

		/// <summary>
		/// A plain event of the type, without params.
		/// </summary>
		protected IMonitorEvent DefaultEvtDecode(MonitorEventType evt_type, eventListEvt evt)
		{
			return new MonitorEvent(evt_type);
		}

		protected virtual IMonitorEvent DecodeEvt(MonitorEventType evt_type, eventListEvt evt)
		{
			return DecodeQcprStatusEvent(evt_type, evt) ?? DefaultEvtDecode(evt_type, evt);
		}

		protected virtual ITrending DecodeVs(TYPEVitalSign vs)
		{
			MeasurementType type;
			MeasurementUnit unit;
			if (vs.type == null || vs.unit == null || !Enum.TryParse(vs.type, out type) || !Enum.TryParse(vs.unit, out unit))
			{
				return null;
			}
			switch (type)
			{
				case MeasurementType.hr:
					return HeartRateTrending.factory(vs.time, vs.value, unit);
				case MeasurementType.pr:
					return PulseRateTrending.factory(vs.time, vs.value, unit);
				case MeasurementType.spo2:
					return SpO2Trending.factory(vs.time, vs.value, unit);
				case MeasurementType.etco2:
					return EtCO2Trending.factory(vs.time, vs.value, unit);
				case MeasurementType.cpp:
					return CppTrending.factory(vs.time, vs.value, unit);
				case MeasurementType.resp:
					return RespiratoryRateTrending.factory(vs.time, vs.value, unit);
				case MeasurementType.temp:
					return TemperatureTrending.factory(vs.time, vs.value, unit);
				default:
					return null;
			}
		}
	}
}
