namespace Zentevik.LanmeBex.DataSDK.Impl
{
	/// <summary>
	/// An event the decoder could not interpret; its caption is the description.
	/// </summary>
	internal class UnknownEvent : MonitorEvent
	{
		private string mDescription;

		public UnknownEvent(string description)
		{
			mDescription = description;
		}

		public override string FormatCaption()
		{
			return mDescription;
		}
	}
}
