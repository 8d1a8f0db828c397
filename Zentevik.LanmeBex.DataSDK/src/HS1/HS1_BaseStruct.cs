using System;

using Zentevik.LanmeBex.DataSDK.Common;
using Zentevik.LanmeBex.DataSDK.Impl;

namespace Zentevik.LanmeBex.DataSDK.HS1
{
    /// <summary>
    /// Base of the decoders of CDR record data.
    /// </summary>
    internal abstract class HS1_BaseStruct
    {
        /// <summary>
        /// Refuses record data shorter than the layout the decoder reads.
        /// </summary>
        protected void CheckDataLength(int length, byte[] ev_data)
        {
            if (ev_data == null)
            {
                throw new ArgumentNullException("ev_data");
            }
            if (ev_data.Length < length)
            {
                throw new DeserializationException(string.Format("{0} needs {1} bytes of record data", GetType().Name, length), ev_data, 0);
            }
        }

        /// <summary>
        /// The event name in the first two bytes, big-endian.
        /// </summary>
        protected HS1EventTypes DecodeEventName(byte[] ev_data)
        {
            int offset = 0;
            return (HS1EventTypes)BigEndian.ToInt16(ev_data, ref offset);
        }
    }
}
