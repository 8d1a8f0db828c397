using Zentevik.LanmeBex.DataSDK.Common;

namespace Zentevik.LanmeBex.DataSDK.HS1
{
    /// <summary>
    /// Constructs from connector type detection event
    /// </summary>
    internal class HS1_PadConnector : HS1_BaseStruct
    {
        /// <summary>
        /// what happened
        /// </summary>
        public readonly HS1EventTypes EventName;

        /// <summary>
        /// converted to friendly connector property
        /// </summary>
        public readonly PadConnector Connector;


        /// <summary>
        /// PadConnector type
        /// </summary>
        public enum PadConnector : short
        {
            /// <summary></summary>
            connectorTypeUndetermined = 0,
            /// <summary></summary>
            connectorTypeNotRecognized,
            /// <summary></summary>
            connectorTypeNone,
            /// <summary></summary>
            connectorTypeClinical,
            /// <summary></summary>
            connectorTypeTraining
        }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="ev_data">raw cdr data</param>
        public HS1_PadConnector(byte[] ev_data)
        {
            // The record holds a 2-byte event name followed by a 2-byte connector code at offset
            // 2.
            CheckDataLength(4, ev_data);
            EventName = DecodeEventName(ev_data);
            int offset = 2;
            // The cast does no range check, so a code above 4 becomes an unnamed PadConnector
            // value.
            Connector = (PadConnector) BigEndian.ToInt16(ev_data, ref offset);
        }
    }
}
