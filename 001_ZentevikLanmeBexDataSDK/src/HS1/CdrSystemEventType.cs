namespace Zentevik.LanmeBex.DataSDK.HS1
{
	internal enum CdrSystemEventType
	{
		CDR_EVENT_START_PATIENT_DATA_RECORDING,
		UNIT_CONFIG,
	}
}
