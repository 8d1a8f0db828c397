using System;
using Zentevik.LanmeBex.DataSDK.Common;

namespace Zentevik.LanmeBex.DataSDK.HS1
{
    /// <summary>
    /// Constructs from PSM decision
    /// </summary>
    internal class HS1_PsmDecision : HS1_BaseStruct
    {
        // Reasons for going high-impedance.
        [FlagsAttribute()]
        /// <summary></summary>
        public enum Reason
        {
            /// <summary>PSM is high impedance due to model overload.</summary>
            PSM_ADC_OVERLOAD = 0x01,
            /// <summary>PSM is high impedance due to slope or theta overload.</summary>
            PSM_ZREAL_SCALER_OVERLOAD = 0x02,
            /// <summary>PAS is high impedance due to overload.</summary>
            PAS_ADC_OVERLOAD = 0x04,
            /// <summary>A buffer overrun occurred: data loss</summary>
            DATA_BREAK = 0x08,
            /// <summary>PSM range change</summary>
            RANGE_CHANGE = 0x10
        }

        /// <summary>
        /// (High-impedance only) Impedance (00-07FFH Ohm)
        /// </summary>
        public readonly short Ohms;

        /// <summary>
        /// (High-impedance only) Reason	(Ratio10)
        /// </summary>
        public readonly HS1_PsmDecision.Reason HizReason;

        /// <summary>
        /// millisec after the Power On
        /// </summary>
        public readonly int Milliseconds;

        /// <summary>
        /// (High-impedance only) Ratio * 10.
        /// </summary>
        public readonly int Ratio10;

        /// <summary>
        /// event name
        /// </summary>
        public readonly HS1EventTypes EventName;


        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="ev_data">raw cdr data</param>
        public HS1_PsmDecision(byte[] ev_data)
        {
            // Ten bytes: the event name (0-1), milliseconds (2-5), ohms (6-7), and a 16-bit word
            // at 8-9.
            CheckDataLength(10, ev_data);
            EventName = DecodeEventName(ev_data);
            int offset = 2;
            Milliseconds = BigEndian.ToInt32(ev_data, ref offset);
            // Ohms is read as signed, and the documented range 00-07FFH fits in a short.
            Ohms = BigEndian.ToInt16(ev_data, ref offset);
            // The same word at bytes 8-9 sets both Ratio10 and the HizReason flags. Which reading
            // applies depends on the event name.
            ushort hiz_r10 = BigEndian.ToUInt16(ev_data, ref offset);
            Ratio10 = hiz_r10;
            HizReason = (HS1_PsmDecision.Reason)hiz_r10;
        }
    }
}
