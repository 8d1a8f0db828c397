using Zentevik.LanmeBex.DataSDK.ErXml;

namespace Zentevik.LanmeBex.DataSDK.Impl
{
	/// <summary>
	/// A change of the monitored ECG lead; the caption names the new lead.
	/// </summary>
	internal class LeadChangeEvent : MonitorEvent
	{
		private int mNewLead;

		public LeadChangeEvent(int new_lead) : base(MonitorEventType.leadChange)
		{
			mNewLead = new_lead;
		}

		public override string FormatCaption()
		{
			return string.Format(CaptionFormatString, ECGLeadLUT.Lookup(mNewLead));
		}

		public override void Serialize(IEvt evt)
		{
			base.Serialize(evt);
			evt.Add("ecgLead", ECGLeadLUT.Lookup(mNewLead));
		}
	}
}
