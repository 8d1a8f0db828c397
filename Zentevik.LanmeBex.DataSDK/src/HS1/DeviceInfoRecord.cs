/*
 * Reads the six fixed-width ASCII fields of a device identity out of a byte buffer, advancing the
 * caller's offset, and writes them back to a stream. The constructor and Serialize handle the
 * fields in the same order, so a record that is read and then written keeps its layout. The
 * parameterless constructor sets every field to an empty string, so Serialize never writes a null
 * field.
 */
using System.IO;

using Zentevik.LanmeBex.DataSDK.Impl;

namespace Zentevik.LanmeBex.DataSDK.HS1
{
    /// <summary>
    /// Device identity record: six NUL-padded ASCII fields of 29 bytes (device id, model, serial
    /// number, hardware revision, code revision, language), 174 bytes in all, so that in a .d23 the
    /// events start at 36 + 174 + 4 = 214.
    /// </summary>
    internal class DeviceInfoRecord
    {
        public const int FIELD_SIZE = 29;
        /// <summary>
        /// 6 * 29 = 174 bytes, the span the bounds check below requires.
        /// </summary>
        public const int SIZE = 6 * FIELD_SIZE;

        private string mDeviceId;
        private string mModelNum;
        private string mSerialNum;
        private string mHwRev;
        private string mCodeRev;
        private string mLanguage;

        /// <summary>
        /// An empty record, as sent to a device with a configuration.
        /// </summary>
        public DeviceInfoRecord()
        {
            mDeviceId = mModelNum = mSerialNum = mHwRev = mCodeRev = mLanguage = "";
        }

        public DeviceInfoRecord(byte[] buf, ref int offset)
        {
            // The whole record is checked before any field is read, so a short buffer throws
            // without a partly filled record; e.g. offset 30 in a 200-byte buffer needs 204 bytes
            // and throws.
            if (offset < 0 || offset + SIZE > buf.Length)
            {
                throw new DeserializationException("device info record falls outside of buffer", buf, offset);
            }
            // The offset is passed by reference through all six reads, so the caller goes on
            // reading just past the record, as PatientEventsFile does for the use count that
            // follows.
            mDeviceId = SerializationUtil.DeserializeAsciiString(buf, ref offset, FIELD_SIZE);
            mModelNum = SerializationUtil.DeserializeAsciiString(buf, ref offset, FIELD_SIZE);
            mSerialNum = SerializationUtil.DeserializeAsciiString(buf, ref offset, FIELD_SIZE);
            mHwRev = SerializationUtil.DeserializeAsciiString(buf, ref offset, FIELD_SIZE);
            mCodeRev = SerializationUtil.DeserializeAsciiString(buf, ref offset, FIELD_SIZE);
            mLanguage = SerializationUtil.DeserializeAsciiString(buf, ref offset, FIELD_SIZE);
        }

        public string DeviceId
        {
            get
            {
                return mDeviceId;
            }
        }

        public string ModelNum
        {
            get
            {
                return mModelNum;
            }
        }

        public string SerialNum
        {
            get
            {
                return mSerialNum;
            }
        }

        public string HwRev
        {
            get
            {
                return mHwRev;
            }
        }

        public string CodeRev
        {
            get
            {
                return mCodeRev;
            }
        }

        public string Language
        {
            get
            {
                return mLanguage;
            }
        }

        public void Serialize(Stream s)
        {
            // Fields go out in the order the buffer constructor reads them; changing either order
            // alone would swap fields on a round trip.
            SerializationUtil.Serialize(s, mDeviceId, FIELD_SIZE);
            SerializationUtil.Serialize(s, mModelNum, FIELD_SIZE);
            SerializationUtil.Serialize(s, mSerialNum, FIELD_SIZE);
            SerializationUtil.Serialize(s, mHwRev, FIELD_SIZE);
            SerializationUtil.Serialize(s, mCodeRev, FIELD_SIZE);
            SerializationUtil.Serialize(s, mLanguage, FIELD_SIZE);
        }
    }
}
