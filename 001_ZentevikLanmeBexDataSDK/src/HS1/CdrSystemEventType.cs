namespace Zentevik.LanmeBex.DataSDK.HS1
{
	internal enum CdrSystemEventType : ushort
	{
		CDR_EVENT_START_PATIENT_DATA_RECORDING,
		UNIT_CONFIG,
	}
}
