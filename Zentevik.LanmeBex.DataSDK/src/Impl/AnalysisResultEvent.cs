/*
 * Keeps the result string, which fills placeholder {0} of CaptionFormatString in the caption and
 * is written as the "result" field after the base event's fields.
 */
using Zentevik.LanmeBex.DataSDK.ErXml;

namespace Zentevik.LanmeBex.DataSDK.Impl
{
	/// <summary>
	/// The result text of an ECG analysis.
	/// </summary>
	internal class AnalysisResultEvent : MonitorEvent
	{
		private string mResult;

		public AnalysisResultEvent(MonitorEventType t, string result) : base(t)
		{
			mResult = result;
		}

		public override string FormatCaption()
		{
			return string.Format(CaptionFormatString, mResult);
		}

		public override void Serialize(IEvt evt)
		{
			base.Serialize(evt);
			evt.Add("result", mResult);
		}
	}
}
