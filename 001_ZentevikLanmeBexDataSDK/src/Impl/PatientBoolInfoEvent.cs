namespace Zentevik.LanmeBex.DataSDK.Impl
{
	internal class PatientBoolInfoEvent : MonitorEvent
	{
		public PatientBoolInfoEvent(MonitorEventType ev_type, bool value) { throw new NotImplementedYetException(); }
		public bool IsTrue { get; }
	}
}
