/*
 * Decodes a 6-byte charger state record into the state code and the milliseconds value after it.
 * From the state it also derives a common monitor event type and an internal flag.
 */
using Zentevik.LanmeBex.DataSDK.Common;

namespace Zentevik.LanmeBex.DataSDK.HS1
{
    /// <summary>
    /// Constructs from charger state
    /// </summary>
    internal class HS1_ChargerState : HS1_BaseStruct
    {
        /// <summary>
        /// State code
        /// </summary>
        public readonly ChargerState State;

        /// <summary>
        /// Compose monitor event type corresponding to this
        /// </summary>
        public readonly MonitorEventType TypeOfEvent;

        /// <summary>
        /// whether or not this is internal event.
        /// </summary>
        public readonly bool IsInternal;

        /// <summary>
        /// millisec
        /// </summary>
        public readonly int Milliseconds;


        /// <summary>
        /// ChargerState type
        /// </summary>
        public enum ChargerState : short
        {
            /// <summary></summary>
            CHRG_READYTOCHARGE = 0,
            /// <summary></summary>
            CHRG_CHARGERSTARTUP = 1,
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
        public HS1_ChargerState(byte[] ev_data)
        {
            // Six bytes cover the 2-byte state and the 4-byte milliseconds value. Both are read
            // big-endian: the state from bytes 0-1 and the time from bytes 2-5.
            CheckDataLength(6, ev_data);
            int offset = 0;
            State = (ChargerState)BigEndian.ToInt16(ev_data, ref offset);
            Milliseconds = BigEndian.ToInt32(ev_data, ref offset);
            // Every state starts as internal. Only CHRG_ARMED clears this flag in the switch
            // below, so armed is the only charger state reported as non-internal.
            IsInternal = true;

            // Charging phases map to start and end pairs: CHRG_PRECHARGING to startPreCharge,
            // CHRG_PRECHARGED to endPreCharge, CHRG_CHARGING to startFullCharge and
            // CHRG_FULLYCHARGED to endFullCharge. The ready, startup, therapy, error and paused
            // states become proprietary.
            switch (State)
            {
                case ChargerState.CHRG_READYTOCHARGE:
                    TypeOfEvent = MonitorEventType.proprietary;
                    break;
                case ChargerState.CHRG_CHARGERSTARTUP:
                    TypeOfEvent = MonitorEventType.proprietary;
                    break;
                case ChargerState.CHRG_PRECHARGING:
                    TypeOfEvent = MonitorEventType.startPreCharge;
                    break;
                case ChargerState.CHRG_PRECHARGED:
                    TypeOfEvent = MonitorEventType.endPreCharge;
                    break;
                case ChargerState.CHRG_CHARGING:
                    TypeOfEvent = MonitorEventType.startFullCharge;
                    break;
                case ChargerState.CHRG_FULLYCHARGED:
                    TypeOfEvent = MonitorEventType.endFullCharge;
                    break;
                case ChargerState.CHRG_ARMED:
                    TypeOfEvent = MonitorEventType.armed;
                    IsInternal = false;
                    break;
                case ChargerState.CHRG_THERAPY:
                    TypeOfEvent = MonitorEventType.proprietary;
                    break;
                case ChargerState.CHRG_DISCHARGING:
                    TypeOfEvent = MonitorEventType.discharging;
                    break;
                case ChargerState.CHRG_ERROR:
                    TypeOfEvent = MonitorEventType.proprietary;
                    break;
                case ChargerState.CHRG_PAUSED:
                    TypeOfEvent = MonitorEventType.proprietary;
                    break;
                // CHRG_UNKNOWN (99) lands here and becomes unknown rather than proprietary. So
                // does any code outside the enum, for example 11.
                default:
                    TypeOfEvent = MonitorEventType.unknown;
                    break;
            }
        }
    }
}
