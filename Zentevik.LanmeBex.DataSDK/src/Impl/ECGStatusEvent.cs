namespace Zentevik.LanmeBex.DataSDK.Impl
{
	/// <summary>
	/// A status event of the ECG: lead check, shock-ready button and ECG sharing states.
	/// </summary>
	internal class ECGStatusEvent : MonitorEvent
	{
		public ECGStatusEvent(MonitorEventType t) : base(t)
		{
		}
	}
}
