using Zentevik.LanmeBex.DataSDK.Common;

namespace Zentevik.LanmeBex.DataSDK.HS1
{
    /// <summary>
    /// Constructs from shock initiated event
    /// </summary>
    internal class HS1_ShockInitiated : HS1_BaseStruct
    {
        /// <summary>
        /// voltage of defibrillation
        /// </summary>
        public readonly ushort Voltage;

        /// <summary> milliseconds </summary>
        public readonly int Milliseconds;

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="ev_data">raw cdr data</param>
        public HS1_ShockInitiated(byte[] ev_data)
        {
            // Six bytes: a 2-byte voltage followed by a 4-byte millisecond count.
            CheckDataLength(6, ev_data);
            int offset = 0;
            Voltage = BigEndian.ToUInt16(ev_data, ref offset);
            Milliseconds = BigEndian.ToInt32(ev_data, ref offset);
        }
    }
}
