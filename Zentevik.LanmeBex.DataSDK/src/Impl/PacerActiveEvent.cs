using Zentevik.LanmeBex.DataSDK.ErXml;

namespace Zentevik.LanmeBex.DataSDK.Impl
{
	/// <summary>
	/// Start or delivery of pacing, in demand or fixed mode, with rate (ppm) and current (mA).
	/// </summary>
	internal class PacerActiveEvent : MonitorEvent
	{
		private bool mDemand;
		private short mPacingRate;
		private short mPacingCurrent;

		public PacerActiveEvent(MonitorEventType t, bool demand, short pacing_rate, short pacing_current) : base(t)
		{
			mDemand = demand;
			mPacingRate = pacing_rate;
			mPacingCurrent = pacing_current;
		}

		public override string FormatCaption()
		{
			return string.Format(CaptionFormatString, mDemand ? "demand" : "fixed", mPacingRate, mPacingCurrent);
		}

		public override void Serialize(IEvt evt)
		{
			base.Serialize(evt);
			evt.Add("pacingMode", mDemand ? "demand" : "fixed");
			evt.Add("pacingRate", mPacingRate);
			evt.Add("pacingCurrent", mPacingCurrent);
		}
	}
}
