/*
 * FileHeader is the 36-byte common header that starts HS1 files. It holds a 5-character version, a
 * 3-character file id, a 2-character client id, a 4-byte big-endian use record id, a 2-byte
 * big-endian sequence number and a 20-character serial number. Headers for outgoing files are
 * built from a file id, get default values and take the next number from a process-wide counter.
 * Incoming headers are read through Deserialize from a buffer or a stream. Subclasses call base
 * Serialize first and then append their bodies, so every file starts with these 36 bytes.
 */
using System;
using System.Text;
using System.IO;
using System.Threading;

using Zentevik.LanmeBex.DataSDK.Common;
using Zentevik.LanmeBex.DataSDK.Impl;

namespace Zentevik.LanmeBex.DataSDK.HS1
{
    internal class FileHeader
    {
        // File ID
        public const string FileID_DataRequestFile = "drf";
        public const string FileID_PatientEvents = "d23";
        public const string FileID_PatientData = "ecz";
        public const string FileID_ECGData = "d06";
        public const string FileID_CMCData = "d30";
        public const string FileID_ImpedanceData = "d07";
        public const string FileID_DeviceEventHistory = "d20";
        public const string FileID_ConfigurationData = "dat";
        public const string FileID_PatientUseDirectory = "pud";
        public const string FileID_TestFile = "tst";
        public const string FileID_ErasePatientData = "epd";
        public const string FileID_Error = "err";

        /// <summary>
        /// The size is 36 = 5 + 3 + 2 + 4 + 2 + 20, the sum of the field widths Deserialize reads.
        /// </summary>
        public const int SIZE = 36;
        /// <summary>
        /// Every header built by the file-id constructor is stamped with this version.
        /// </summary>
        public const string HS1_Version = "05.42";
        public const string FRx_Version = "05.48";


        private string mVersion;
        private string mFileId;
        private string mClientID;
        private uint mUseRecordId;
        private UInt16 mSequenceNum;
        private string mSerialNum;        
        /// <summary>
        /// The counter is static, so all headers in the process share it. Interlocked gives each
        /// header a distinct increment even across threads.
        /// </summary>
        private static int SequenceNumberSeed;

        public FileHeader(string f_id)
        {
            if (f_id == null)
            {
                throw new ArgumentNullException("f_id");
            }

            if (f_id.Length != 3)
            {
                throw new ArgumentException("file type id must be 3 characters");
            }

            mFileId = f_id;
            mVersion = HS1_Version;
            mClientID = "CR";
            // This placeholder serial stays until SerialNum_override replaces it.
            mSerialNum = "ANY_SERIAL_NUM";
            // The first header gets 1. Because only the low 16 bits are kept, the 65536th header
            // gets 0 and numbers repeat from there.
            mSequenceNum = (ushort)(Interlocked.Increment(ref SequenceNumberSeed) & 0xFFFF);  // value [0, 65535] inclusive
        }
        
        public FileHeader(byte[] buf, ref int offset)
        {
            Deserialize(buf, ref offset);
        }

        public FileHeader(Stream s)
        {
            byte[] fh = new byte[SIZE];
            int len = IoUtil.Read(s, fh);

            // A short stream throws before any field is decoded, so the object is never half-read.
            if (len != SIZE)
            {
                throw new LanmeBexException("Not enough data read when reading for FileHeader, reading {0} bytes, got {1} bytes.", SIZE, len);
            }

            int i = 0;
            Deserialize(fh, ref i);
        }

        protected virtual void Deserialize(byte[] buf, ref int offset)
        {
            if(buf == null)
            {
                throw new ArgumentNullException("buf");
            }

            // The check covers all 36 bytes before any field is read. A buffer that is too short
            // therefore fails without changing any field or the offset.
            if (offset < 0 || offset + SIZE > buf.Length)
            {
                throw new DeserializationException("some data falls outside of buffer", buf, offset);
            }

            mVersion = SerializationUtil.DeserializeAsciiString(buf, ref offset, 5);
            mFileId = SerializationUtil.DeserializeAsciiString(buf, ref offset, 3);
            mClientID = SerializationUtil.DeserializeAsciiString(buf, ref offset, 2);
            // These numeric fields are big-endian, and the offset advances by 4 and then by 2.
            mUseRecordId = BigEndian.ToUInt32(buf, ref offset);
            mSequenceNum = BigEndian.ToUInt16(buf, ref offset);
            mSerialNum = SerializationUtil.DeserializeAsciiString(buf, ref offset, 20);
        }

        /// <summary>
        /// Fields are written in the same order and widths that Deserialize reads them, so a
        /// written header can be parsed back.
        /// </summary>
        public virtual void Serialize(Stream s)
        {
            SerializationUtil.Serialize(s, mVersion, 5);
            SerializationUtil.Serialize(s, mFileId, 3);
            SerializationUtil.Serialize(s, mClientID, 2);
            s.Write(BigEndian.GetBytes(mUseRecordId), 0, 4);
            s.Write(BigEndian.GetBytes(mSequenceNum), 0, 2);
            SerializationUtil.Serialize(s, mSerialNum, 20);
        }

        public string FileId
        {
            get
            {
                return mFileId;
            }
        }

        public UInt16 SequenceNumber
        {
            get
            {
                return mSequenceNum;
            }
        }

        public string SerialNum
        {
            get
            {
                return mSerialNum;
            }
        }

        public uint UseRecordId
        {
            get
            {
                return mUseRecordId;
            }

            set
            {
                mUseRecordId = value;
            }
        }

        /// <summary>
        /// The _override setters skip the constructor's null and 3-character checks. Callers must
        /// keep each value within the width of its serialized slot.
        /// </summary>
        public string FileId_override
        {
            set
            {
                mFileId = value;
            }
        }

        public UInt16 SequenceNumber_override
        {
            set
            {
                this.mSequenceNum = value;
            }
        }

        public string ClientID_override
        {
            set
            {
                this.mClientID = value;
            }
        }

        public string SerialNum_override
        {
            set
            {
                mSerialNum = value;
            }
        }

        public override string ToString()
        {
            StringBuilder s = new StringBuilder();

            s.Append("version      : ").Append(mVersion).AppendLine();
            s.Append("file id      : ").Append(mFileId).AppendLine();
            s.Append("client id    : ").Append(mClientID).AppendLine();
            s.Append("use record id: ").Append(mUseRecordId).AppendLine();
            s.Append("sequence #   : ").Append(mSequenceNum).AppendLine();
            s.Append("serial #     : ").Append(mSerialNum).AppendLine();

            return s.ToString();
        }
    }
}
