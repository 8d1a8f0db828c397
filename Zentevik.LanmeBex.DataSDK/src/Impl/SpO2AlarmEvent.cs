/*
 * An alarm event for an SpO2 reading: the constructor picks the high or low alarm type, and both
 * the caption and the serialized record carry the reading and the limit.
 */
using Zentevik.LanmeBex.DataSDK.ErXml;

namespace Zentevik.LanmeBex.DataSDK.Impl
{
	/// <summary>
	/// An SpO2 value that violated its high or low alarm limit.
	/// </summary>
	internal class SpO2AlarmEvent : MonitorEvent
	{
		private SpO2 mValue;
		private Measurement mLimit;

		public SpO2AlarmEvent(SpO2 value, Measurement limit, bool is_high_limit)
			: base(is_high_limit ? MonitorEventType.spo2HighAlarm : MonitorEventType.spo2LowAlarm)
		{
			mValue = value;
			mLimit = limit;
		}

		public override string FormatCaption()
		{
			// The caption format gets the reading first, then the limit, each as value and unit.
			return string.Format(CaptionFormatString, mValue.ToShortString(), mLimit.ToShortString());
		}

		public override void Serialize(IEvt evt)
		{
			base.Serialize(evt);
			evt.Add(mValue);
			evt.Add(mLimit);
		}
	}
}
