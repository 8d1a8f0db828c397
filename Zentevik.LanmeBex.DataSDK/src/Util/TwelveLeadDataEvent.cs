using Zentevik.LanmeBex.DataSDK.ErXml;
using Zentevik.LanmeBex.DataSDK.Impl;

namespace Zentevik.LanmeBex.DataSDK.Util
{
	/// <summary>
	/// An event about a 12-lead recording, named by the file that holds it.
	/// </summary>
	internal class TwelveLeadDataEvent : MonitorEvent
	{
		public TwelveLeadDataEvent(MonitorEventType evt_type, string filename) : base(evt_type)
		{
			Filename = filename;
		}

		public string Filename { get; }

		public override void Serialize(IEvt evt)
		{
			base.Serialize(evt);
			evt.Add("fileName", Filename);
		}
	}
}
