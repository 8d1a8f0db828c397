using Zentevik.LanmeBex.DataSDK.Common;

namespace Zentevik.LanmeBex.DataSDK.HS1
{
    /// <summary>
    /// Constructs from charger error
    /// </summary>
    internal class HS1_ChargerError : HS1_BaseStruct
    {
        /// <summary>
        /// masks for error code
        /// </summary>
        private const ushort ERROR_MINOR = 0x1000;
        /// <summary>
        /// An error code packs a severity bit into 0x7000 and an error number into 0x0FFF. For
        /// example, 0x4321 has severity 0x4000 (failure) and number 0x321.
        /// </summary>
        private const ushort ERROR_WARNING = 0x2000;
        private const ushort ERROR_FAILURE = 0x4000;
        private const ushort ERROR_SEVERITY_MASK = 0x7000;
        private const ushort ERROR_NUMBER_MASK = 0x0FFF;

        /// <summary>
        /// base number of charger errors
        /// </summary>
        private const ushort ERROR_CHARGER_BASE = 0x0320;


        /// <summary>
        /// Charger error type
        /// </summary>
        public enum ErrorType : short
        {
            /// <summary></summary>
            ERROR_DISCHARGE_FAILED = ERROR_FAILURE + ERROR_CHARGER_BASE + 1,
            /// <summary></summary>
            ERROR_VCAP1_NEQ_VCAP2 = ERROR_FAILURE + ERROR_CHARGER_BASE + 2,
            /// <summary></summary>
            ERROR_ARMED_TOO_LONG = ERROR_MINOR + ERROR_CHARGER_BASE + 4,
            /// <summary></summary>
            ERROR_CHARGING_TOO_LONG = ERROR_FAILURE + ERROR_CHARGER_BASE + 5,
            /// <summary></summary>
            ERROR_VCAP_ABOVE_SAFE_LEVEL = ERROR_FAILURE + ERROR_CHARGER_BASE + 6,
            /// <summary></summary>
            ERROR_VCAP2_OUT_OF_RANGE,
            /// <summary></summary>
            ERROR_VCAP_TOO_LOW,
            /// <summary></summary>
            ERROR_REFRESH_TIME_TOO_SHORT,
            /// <summary></summary>
            ERROR_THERAPY_TIME_TOO_LONG,
            /// <summary></summary>
            ERROR_ADC,
            /// <summary></summary>
            ERROR_CHRG_RATE_BAD,
            /// <summary></summary>
            ERROR_CHRG_INDETERMINANT_STATE,
            /// <summary></summary>
            ERROR_CHRG_RELAY_FAIL,
            /// <summary></summary>
            ERROR_BATTERY_LOW = ERROR_MINOR + ERROR_CHARGER_BASE + 15,
            /// <summary></summary>
            ERROR_BATTERY_REPLACE,
            /// <summary></summary>
            ERROR_BATTERY_DEAD = ERROR_WARNING + ERROR_CHARGER_BASE + 17,
            /// <summary></summary>
            ERROR_CHRG_RESUME_FAILED = ERROR_FAILURE + ERROR_CHARGER_BASE + 18,
            /// <summary></summary>
            ERROR_CHRG_PAUSED_UNEXPECTEDLY,
            /// <summary></summary>
            ERROR_CHRG_INVALID_CMD_SEQ = ERROR_MINOR + ERROR_CHARGER_BASE + 20,
            /// <summary></summary>
            ERROR_ISORLY_FAILED = ERROR_FAILURE + ERROR_CHARGER_BASE + 21,
            /// <summary></summary>
            ERROR_TRN_BATTERY_LOW = ERROR_WARNING + ERROR_CHARGER_BASE + 22,
            /// <summary></summary>
            ERROR_TRN_BATTERY_REPLACE = ERROR_WARNING + ERROR_CHARGER_BASE + 23,
            /// <summary></summary>
            ERROR_TRN_BATTERY_DEAD = ERROR_WARNING + ERROR_CHARGER_BASE + 24,
            /// <summary></summary>
            ERROR_CHRG_ASIC_RESET = ERROR_FAILURE + ERROR_CHARGER_BASE + 25
        }


        /// <summary>
        /// Error information
        /// </summary>
        public readonly ErrorType Error;

        /// <summary>
        /// Charger state code
        /// </summary>
        public readonly ChargeState StateCode;

        /// <summary> high voltage capacitor sample value by ADC </summary>
        public readonly ushort Vcap1;

        /// <summary> high voltage capacitor sample value by ADC </summary>
        public readonly ushort Vcap2;

        /// <summary>
        /// time from LOE
        /// </summary>
        public readonly int Milliseconds;

        /// <summary>
        /// Charger state type
        /// </summary>
        public enum ChargeState : short
        {
            /// <summary></summary>
            CHRG_READYTOCHARGE = 0x0000,
            /// <summary></summary>
            CHRG_CHARGERSTARTUP,
            /// <summary></summary>
            CHRG_PRECHARGING,
            /// <summary></summary>
            CHRG_PRECHARGED,
            /// <summary></summary>
            CHRG_CHARGING,
            /// <summary></summary>
            CHRG_FULLYCHARGED,
            /// <summary></summary>
            CHRG_ARMED,
            /// <summary></summary>
            CHRG_THERAPY,
            /// <summary></summary>
            CHRG_DISCHARGING,
            /// <summary></summary>
            CHRG_ERROR,
            /// <summary></summary>
            CHRG_PAUSED,
            /// <summary></summary>
            CHRG_UNKNOWN = 99
        }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="ev_data">raw cdr data</param>
        public HS1_ChargerError(byte[] ev_data)
        {
            // Twelve bytes: error (0-1), state (2-3), Vcap1 (4-5), Vcap2 (6-7) and milliseconds
            // (8-11).
            CheckDataLength(12, ev_data);
            int offset = 0;
            // The cast does no range check, so an error code without a named member becomes an
            // unnamed ErrorType value.
            Error = (ErrorType)BigEndian.ToInt16(ev_data, ref offset);
            StateCode = (ChargeState)BigEndian.ToInt16(ev_data, ref offset);
            Vcap1 = BigEndian.ToUInt16(ev_data, ref offset);
            Vcap2 = BigEndian.ToUInt16(ev_data, ref offset);
            Milliseconds = BigEndian.ToInt32(ev_data, ref offset);
        }
    }
}
