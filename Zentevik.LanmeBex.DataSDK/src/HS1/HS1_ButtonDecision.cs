/*
 * Decodes a 4-byte button event record into the button involved, a common monitor event type, an
 * internal flag and a held duration in whole seconds. The constructor first reads the event name
 * and the button code. It then derives the other three read-only fields from those two values
 * alone, so they always agree with each other.
 */
using System;
using Zentevik.LanmeBex.DataSDK.Common;

namespace Zentevik.LanmeBex.DataSDK.HS1
{
    /// <summary>
    /// Constructs from button detection
    /// </summary>
    internal class HS1_ButtonDecision : HS1_BaseStruct
    {
        /// <summary>
        /// see event type
        /// </summary>
        public readonly HS1EventTypes EventName;



        /// <summary>
        /// Button name type
        /// </summary>
        public enum HS1ButtonName : short
        {
            /// <summary></summary>
            BUTTON_SHOCK = 0x0000,
            /// <summary></summary>
            BUTTON_BLUE = 0x0001,
            /// <summary></summary>
            BUTTON_ON = 0x0002,
            /// <summary></summary>
            BUTTON_INVALID = 3
        }

        /// <summary>
        /// Convert to HS1ButtonName enumeration.
        /// </summary>
        public readonly HS1ButtonName ButtonName;

        /// <summary>
        /// Compare this event with legacy AED's one.
        /// </summary>
        public readonly MonitorEventType TypeOfMonitorEvent;

        /// <summary>
        /// duration time button pressed(second)
        /// </summary>
        public readonly int Duration;

        /// <summary>
        /// whether or not this event is internal one
        /// </summary>
        public readonly bool IsInternal;

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="ev_data">raw cdr data</param>
        public HS1_ButtonDecision(byte[] ev_data)
        {
            // The length is checked against 4 bytes before anything is decoded. Those 4 bytes hold
            // the event name and the button code.
            CheckDataLength(4, ev_data);
            EventName = DecodeEventName(ev_data);
            // The button code is read big-endian from bytes 2 and 3. A value outside the enum is
            // kept as it is and later maps to error.
            int offset = 2;
            ButtonName = (HS1ButtonName)BigEndian.ToInt16(ev_data, ref offset);

            // Only a plain EVENT_BUTTON_PRESS of the ON or BLUE button is non-internal. Every
            // timed press, every release and every shock-button event is internal. Example: a
            // plain press of BUTTON_SHOCK gives true, a plain press of BUTTON_BLUE gives false,
            // and EVENT_BUTTON_PRESS_1_SEC of BUTTON_ON gives true.
            IsInternal
                = EventName != HS1EventTypes.EVENT_BUTTON_PRESS
                || (ButtonName != HS1ButtonName.BUTTON_ON && ButtonName != HS1ButtonName.BUTTON_BLUE);


            // Press events, plain or timed, map to a press type for the button. Release events map
            // to a release type. Any other event name, or a button code such as BUTTON_INVALID
            // (3), yields MonitorEventType.error.
            switch (EventName)
            {
                case HS1EventTypes.EVENT_BUTTON_PRESS:
                case HS1EventTypes.EVENT_BUTTON_PRESS_1_SEC:
                case HS1EventTypes.EVENT_BUTTON_PRESS_2_SEC:
                case HS1EventTypes.EVENT_BUTTON_PRESS_4_SEC:
                    switch (ButtonName)
                    {
                        case HS1ButtonName.BUTTON_SHOCK:
                            TypeOfMonitorEvent = MonitorEventType.buttonPressShock;
                            break;
                        case HS1ButtonName.BUTTON_BLUE:
                            TypeOfMonitorEvent = MonitorEventType.buttonPressInfo;
                            break;
                        case HS1ButtonName.BUTTON_ON:
                            TypeOfMonitorEvent = MonitorEventType.buttonPressOnOff;
                            break;
                        default:
                            TypeOfMonitorEvent = MonitorEventType.error;
                            break;
                    }
                    break;
                case HS1EventTypes.EVENT_BUTTON_RELEASE_LESS_THAN_1_SEC:
                case HS1EventTypes.EVENT_BUTTON_RELEASE_LESS_THAN_2_SEC:
                case HS1EventTypes.EVENT_BUTTON_RELEASE_LESS_THAN_4_SEC:
                case HS1EventTypes.EVENT_BUTTON_RELEASE_MORE_THAN_4_SEC:
                    switch (ButtonName)
                    {
                        case HS1ButtonName.BUTTON_SHOCK:
                            TypeOfMonitorEvent = MonitorEventType.buttonReleaseShock;
                            break;
                        case HS1ButtonName.BUTTON_BLUE:
                            TypeOfMonitorEvent = MonitorEventType.buttonReleaseInfo;
                            break;
                        case HS1ButtonName.BUTTON_ON:
                            TypeOfMonitorEvent = MonitorEventType.buttonReleaseOnOff;
                            break;
                        default:
                            TypeOfMonitorEvent = MonitorEventType.error;
                            break;
                    }
                    break;
                default:
                    TypeOfMonitorEvent = MonitorEventType.error;
                    break;
            }


            // Duration is the lower bound of the hold time in seconds. A release of less than 2
            // seconds gives 1, less than 4 gives 2, and more than 4 gives 4. A timed press gives
            // the mark it reached, while plain presses and other names give 0.
            switch (EventName)
            {
                case HS1EventTypes.EVENT_BUTTON_PRESS:
                case HS1EventTypes.EVENT_BUTTON_PRESS_DEFAULT_DOWN_TIME:
                case HS1EventTypes.EVENT_BUTTON_RELEASE_LESS_THAN_1_SEC:
                    Duration = 0;
                    break;
                case HS1EventTypes.EVENT_BUTTON_PRESS_1_SEC:
                case HS1EventTypes.EVENT_BUTTON_RELEASE_LESS_THAN_2_SEC:
                    Duration = 1;
                    break;
                case HS1EventTypes.EVENT_BUTTON_PRESS_2_SEC:
                case HS1EventTypes.EVENT_BUTTON_RELEASE_LESS_THAN_4_SEC:
                    Duration = 2;
                    break;
                case HS1EventTypes.EVENT_BUTTON_PRESS_4_SEC:
                case HS1EventTypes.EVENT_BUTTON_RELEASE_MORE_THAN_4_SEC:
                    Duration = 4;
                    break;
                default:
                    Duration = 0;
                    break;
            }
        }
    }
}
