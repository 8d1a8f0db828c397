using Zentevik.LanmeBex.DataSDK.ErXml;

namespace Zentevik.LanmeBex.DataSDK.Impl
{
	/// <summary>
	/// A mark the user set, with its text.
	/// </summary>
	internal class MarkEvent : MonitorEvent
	{
		private string mMark;

		public MarkEvent(string mark) : base(MonitorEventType.mark)
		{
			mMark = mark;
		}

		public override string FormatCaption()
		{
			return string.Format(CaptionFormatString, mMark);
		}

		public override void Serialize(IEvt evt)
		{
			base.Serialize(evt);
			evt.Add("mark", mMark);
		}
	}
}
