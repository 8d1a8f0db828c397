using Zentevik.LanmeBex.DataSDK.ErXml;

namespace Zentevik.LanmeBex.DataSDK.Impl
{
	/// <summary>
	/// A chest compression, with the params the device measured for it.
	/// </summary>
	internal class CprCompressionEvent : CprEvent
	{
		public CprCompressionEvent(eventListEvt evt)
			: base(MonitorEventType.cprCompEvent, evt)
		{
		}
	}
}
