using Zentevik.LanmeBex.DataSDK.ErXml;
using Zentevik.LanmeBex.DataSDK.Impl;

namespace Zentevik.LanmeBex.DataSDK.SCPLite
{
	/// <summary>
	/// A heart rate that violated its high or low alarm limit; the other limit is kept with it.
	/// </summary>
	internal class SCPLiteHeartRateAlarmEvent : MonitorEvent
	{
		private HeartRate mHeartRate;
		private Measurement mLimit;
		private Measurement mOtherLimit;

		public SCPLiteHeartRateAlarmEvent(HeartRate hr, Measurement limit, bool is_high, Measurement other_limit)
			: base(is_high ? MonitorEventType.hrHighAlarm : MonitorEventType.hrLowAlarm)
		{
			mHeartRate = hr;
			mLimit = limit;
			mOtherLimit = other_limit;
		}

		public override string FormatCaption()
		{
			return string.Format(CaptionFormatString, mHeartRate.ToShortString(), mLimit.ToShortString(), mOtherLimit.ToShortString());
		}

		public override void Serialize(IEvt evt)
		{
			base.Serialize(evt);
			evt.Add(mHeartRate);
			evt.Add(mLimit);
			evt.Add(mOtherLimit);
		}
	}
}
