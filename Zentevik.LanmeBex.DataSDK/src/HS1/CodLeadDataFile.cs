/*
 * Reads a lead data file from a stream. The FileHeader base constructor first consumes the common
 * 36-byte header. Then a 6-byte data header supplies a type byte and a start time. The rest of the
 * stream is copied into memory only so its length can be counted in two-byte units.
 */
using System;
using System.IO;

using Zentevik.LanmeBex.DataSDK.Common;
using Zentevik.LanmeBex.DataSDK.Impl;

namespace Zentevik.LanmeBex.DataSDK.HS1
{
    /// <summary>
    /// File that contains ECG and Impedance data.
    /// </summary>
    internal class CodLeadDataFile : FileHeader
    {
        public const int DATA_OFFSET = 42;
        private byte mDataType;
        private int mStartTime;
        private int mDataLength;

        public CodLeadDataFile(Stream s)
            : base(s)
        {
            // The data header is one type byte, one byte that is skipped, and a 4-byte start time.
            byte[] dh = new byte[6];
            int length = IoUtil.Read(s, dh);
            if (length != dh.Length)
            {
                throw new LanmeBexException("HS1 Lead Data data header read error, reading {0}, got {1} bytes", dh.Length, length);
            }

            int i = 0;
            ExtractDataHeader(dh, ref i);

            MemoryStream data = new MemoryStream();
            try
            {
                IoUtil.Copy(s, data);
                // Each unit is two bytes, e.g. 1000 remaining bytes give a DataLength of 500. An
                // odd trailing byte is dropped by the integer division.
                this.mDataLength = (int)(data.Length / 2);
            }
            finally
            {
                if (data != null)
                {
                    data.Dispose();
                }
            }
        }

        private void ExtractDataHeader(byte[] buf, ref int offset)
        {
            this.mDataType = buf[offset++];
            offset++;
            // BitConverter uses the machine's byte order, while FileHeader reads its fields with
            // BigEndian. Values above int.MaxValue turn negative after the cast.
            this.mStartTime = (int)BitConverter.ToUInt32(buf, offset);
        }

        public int StartTime
        {
            get
            {
                return this.mStartTime;
            }
        }

        public int DataLength
        {
            get
            {
                return this.mDataLength;
            }
        }
    }
}
