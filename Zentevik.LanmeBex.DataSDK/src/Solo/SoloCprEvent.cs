/*
 * A CPR status event that keeps the source event's parameters and, when serialized, writes them
 * unchanged after the base event's fields.
 */
using Zentevik.LanmeBex.DataSDK.Impl;
using Zentevik.LanmeBex.DataSDK.ErXml;

namespace Zentevik.LanmeBex.DataSDK.Solo
{
	internal class SoloCprEvent : CprStatusEvent
	{
		private SerializationPassThruEventParams mPassThruParams = new SerializationPassThruEventParams();

		public SoloCprEvent(MonitorEventType evt_type, eventListEvt evt)
			: base(evt_type)
		{
			mPassThruParams.Add(evt.param);
		}

		public override void Serialize(IEvt evt)
		{
			base.Serialize(evt);
			evt.Add(mPassThruParams);
		}
	}
}
