using Zentevik.LanmeBex.DataSDK.Common;

namespace Zentevik.LanmeBex.DataSDK.HS1
{
    /// <summary>
    /// Constructs from shock status
    /// </summary>
    internal class HS1_ShockStatus : HS1_BaseStruct
    {
        /// <summary>
        /// see event type
        /// </summary>
        public readonly HS1EventTypes EventName;

        /// <summary>
        /// millisec after last shock leave off
        /// </summary>
        public readonly int Milliseconds;

        /// <summary>
        /// impedance of patient at this moment
        /// </summary>
        public readonly ushort Impedance;

        /// <summary>
        /// error code
        /// </summary>
        public readonly ushort ErrorCode;

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="ev_data">raw cdr data</param>
        public HS1_ShockStatus(byte[] ev_data)
        {
            // Ten bytes: the event name (0-1), error code (2-3), impedance (4-5), and a 4-byte
            // millisecond count (6-9).
            CheckDataLength(10, ev_data);
            EventName = DecodeEventName(ev_data);
            int offset = 2;
            // The order of the fields here is the record layout: ErrorCode comes before Impedance,
            // although the fields are declared in the opposite order.
            ErrorCode = BigEndian.ToUInt16(ev_data, ref offset);
            Impedance = BigEndian.ToUInt16(ev_data, ref offset);
            Milliseconds = BigEndian.ToInt32(ev_data, ref offset);
        }
    }
}
