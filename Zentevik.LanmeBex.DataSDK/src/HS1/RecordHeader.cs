using System.IO;

using Zentevik.LanmeBex.DataSDK.Common;
using Zentevik.LanmeBex.DataSDK.Impl;

namespace Zentevik.LanmeBex.DataSDK.HS1
{
    /// <summary>
    /// Header of a CDR record, 8 bytes big-endian: op code (2), seconds elapsed on the device's
    /// running-time counter (4), size of the record data that follows (2).
    /// </summary>
    internal class RecordHeader
    {
        public const int SIZE = 8;

        private CdrSystemEventType mOpCode;
        private uint mElapsedSeconds;
        private ushort mDataSize;

        public RecordHeader(CdrSystemEventType op_code, ushort data_size)
        {
            mOpCode = op_code;
            mDataSize = data_size;
        }

        /// <summary>
        /// Reads the header at offset and leaves offset at the record data.
        /// </summary>
        public RecordHeader(byte[] buf, ref int offset)
        {
            if (offset < 0 || offset + SIZE > buf.Length)
            {
                throw new DeserializationException("record header falls outside of buffer", buf, offset);
            }
            mOpCode = (CdrSystemEventType)BigEndian.ToUInt16(buf, ref offset);
            mElapsedSeconds = BigEndian.ToUInt32(buf, ref offset);
            mDataSize = BigEndian.ToUInt16(buf, ref offset);
        }

        public CdrSystemEventType OpCode
        {
            get
            {
                return mOpCode;
            }
        }

        public uint ElapsedSeconds
        {
            get
            {
                return mElapsedSeconds;
            }
        }

        public ushort DataSize
        {
            get
            {
                return mDataSize;
            }
        }

        public void Serialize(Stream s)
        {
            s.Write(BigEndian.GetBytes((ushort)mOpCode), 0, 2);
            s.Write(BigEndian.GetBytes(mElapsedSeconds), 0, 4);
            s.Write(BigEndian.GetBytes(mDataSize), 0, 2);
        }
    }
}
