namespace Zentevik.LanmeBex.DataSDK.HS1
{
    /// <summary>
    /// Op codes of the CDR records (RecordHeader.OpCode); the HS1_* structs decode the data of the
    /// named ones, any other code is kept as a proprietary record.
    /// </summary>
    internal enum CdrSystemEventType : ushort
    {
        CDR_EVENT_MODE = 1,
        CDR_EVENT_BUTTON = 2,
        CDR_EVENT_CARTRIDGE = 3,
        CDR_EVENT_PAD_CONNECTOR = 4,
        CDR_EVENT_PSM_DECISION = 5,
        CDR_EVENT_CHARGER_STATE = 6,
        CDR_EVENT_CHARGER_ERROR = 7,
        CDR_EVENT_SHOCK_INITIATED = 8,
        CDR_EVENT_SHOCK_STATUS = 9,
        CDR_EVENT_START_PATIENT_DATA_RECORDING = 10,
        CDR_EVENT_TRAINING = 11,
        CDR_EVENT_RETRIEVE = 12,
        CDR_EVENT_SELF_TEST = 13,
        UNIT_CONFIG = 0x0100,
    }
}
