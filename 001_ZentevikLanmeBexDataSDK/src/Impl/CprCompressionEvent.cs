using Zentevik.LanmeBex.DataSDK.ErXml;

namespace Zentevik.LanmeBex.DataSDK.Impl
{
	internal class CprCompressionEvent : MonitorEvent
	{
		public CprCompressionEvent(eventListEvt evt) { throw new NotImplementedYetException(); }
	}
}
