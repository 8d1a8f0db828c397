using System;
using Zentevik.LanmeBex.DataSDK.Common;

namespace Zentevik.LanmeBex.DataSDK.HS1
{
    /// <summary>
    /// Constructs from retrieve event
    /// </summary>
    internal class HS1_Retrieve : HS1_BaseStruct
    {
        /// <summary> Length of DATE in Bytes </summary>
        private const int DATE_LENGTH = 7*1;
        /// <summary> Length of TIME in Bytes </summary>
        private const int TIME_LENGTH = 7*1;
        /// <summary> Length of extension in Bytes </summary>
        private const int EXT_LENGTH  = 4*1;
        /// <summary> length of data part in byte </summary>
        private const int DataLength = 2 + DATE_LENGTH + TIME_LENGTH + EXT_LENGTH;


        /// <summary>
        /// Time of retrieve
        /// </summary>
        public readonly DateTime? TimeOfRetrieve;

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="ev_data">raw cdr data</param>
        public HS1_Retrieve(byte[] ev_data)
        {
            // DataLength is 2 + 7 + 7 + 4 = 20 bytes: padding, the ASCII date, the ASCII time, and
            // an extension that is never read.
            CheckDataLength(DataLength, ev_data);
            TimeOfRetrieve = Decode(ev_data, 0);
        }
        /// <summary>
        /// This overload reads a retrieve block that is embedded at offset inside a larger buffer
        /// and does no length check of its own.
        /// </summary>
        public HS1_Retrieve(byte[] buf, int offset)
        {
            TimeOfRetrieve = Decode(buf, offset);
        }
        private DateTime? Decode(byte[] ev_data, int offset)
        {
            // The date text starts after the 2-byte padding, at offset + 2, and the time text
            // follows at offset + 9.
            offset += 2; // skip padding 2 bytes
            string datestr = SerializationUtil.DeserializeAsciiString(ev_data, ref offset, DATE_LENGTH);
            string timestr = SerializationUtil.DeserializeAsciiString(ev_data, ref offset, TIME_LENGTH);
            // A null result means the date and time text could not be turned into a DateTime.
            return DataRequestFile.DecodeRetrievalDateTime(datestr, timestr);
        }
    }
}
