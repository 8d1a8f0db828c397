using Zentevik.LanmeBex.DataSDK.ErXml;

namespace Zentevik.LanmeBex.DataSDK.Impl
{
	/// <summary>
	/// A CPR event read from an ErXml event file; its params are kept and written back unchanged.
	/// </summary>
	internal class CprEvent : MonitorEvent
	{
		protected SerializationPassThruEventParams mPassThruParams = new SerializationPassThruEventParams();

		public CprEvent(MonitorEventType evt_type, eventListEvt evt)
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
