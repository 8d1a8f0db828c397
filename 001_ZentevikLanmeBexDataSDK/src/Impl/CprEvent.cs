using Zentevik.LanmeBex.DataSDK.ErXml;

namespace Zentevik.LanmeBex.DataSDK.Impl
{
	internal class CprEvent : MonitorEvent
	{
		protected SerializationPassThruEventParams mPassThruParams;
		public CprEvent(MonitorEventType evt_type, eventListEvt evt) { throw new NotImplementedYetException(); }
	}
}
