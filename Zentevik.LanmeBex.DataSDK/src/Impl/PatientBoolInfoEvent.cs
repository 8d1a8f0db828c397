namespace Zentevik.LanmeBex.DataSDK.Impl
{
	/// <summary>
	/// An event that records one yes/no fact about the patient.
	/// </summary>
	internal class PatientBoolInfoEvent : MonitorEvent
	{
		public PatientBoolInfoEvent(MonitorEventType ev_type, bool value) : base(ev_type)
		{
			IsTrue = value;
		}

		public bool IsTrue { get; }
	}
}
