using System;
using Zentevik.LanmeBex.DataSDK.Common;

namespace Zentevik.LanmeBex.DataSDK.HS1
{
    /// <summary>
    /// Patient use detection event
    /// </summary>
    internal class HS1_StartPatientDataRecording : HS1_BaseStruct
    {
        /// <summary>
        /// Incremented for each Start Patient Data Event since power up.
        /// </summary>
        public readonly UInt32 Count;

        /// <summary>
        /// Milliseconds from power up to the beginning of this
        /// Start Patient Data Event.
        /// </summary>
        public readonly Int32 Milliseconds;
        
        /// <summary>
        /// Patient Use Count -- From NOVRAM; the count for this use.
        /// </summary>
        public readonly UInt32 UseCount;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="ev_data">Raw CDR event data</param>
        public HS1_StartPatientDataRecording(byte[] ev_data):this(ev_data, 0){}

        /// <summary>
        /// Reads three 4-byte big-endian fields, 12 bytes in all, starting at offset.
        /// </summary>
        public HS1_StartPatientDataRecording(byte[] ev_data, int offset)
        {
            if (ev_data == null) throw new ArgumentNullException("ev_data");
            // offset may equal ev_data.Length. The next check still rejects that case, because 12
            // more bytes are required.
            if (offset < 0 || offset > ev_data.Length)
                throw new ArgumentOutOfRangeException(string.Format("offset = {0}", offset));
            if (ev_data.Length < offset + 12)
                throw new ArgumentOutOfRangeException(
                    string.Format("offset(={0}) +12 > ev_data.Length({1})", offset, ev_data.Length));
            Count = BigEndian.ToUInt32(ev_data, ref offset);
            Milliseconds = BigEndian.ToInt32(ev_data, ref offset);
            UseCount = BigEndian.ToUInt32(ev_data, ref offset);
        }


        /// <summary>
        /// Findout CDR_EVENT_START_PATIENT_DATA_RECORDING event and return it decoded
        /// </summary>
        /// <param name="buf"></param>
        /// <param name="offset"></param>
        /// <param name="len"></param>
        /// <returns></returns>
        public static HS1_StartPatientDataRecording FindEvent(byte[] buf, int offset, int len)
        {
            // Scans the records in buf[offset, offset + len) and returns the first
            // start-patient-data event. It returns null when there is none or when len is 0.
            if (buf == null) throw new ArgumentNullException("buf");
            if (offset < 0 || offset >= buf.Length)
                throw new ArgumentOutOfRangeException(string.Format("offset = {0}, buffer length = {1}", offset, buf.Length));
            if (len < 0 || offset + len > buf.Length)
                throw new ArgumentOutOfRangeException(string.Format("len - {0}, offset = {1}, buffer length = {2}", len, offset, buf.Length));

            int endPos = offset + len;
            while (offset < endPos)
            {
                // The RecordHeader constructor advances offset past the header, so offset now
                // points at the record's data.
                RecordHeader header = new RecordHeader(buf, ref offset);
                if (header.OpCode == CdrSystemEventType.CDR_EVENT_START_PATIENT_DATA_RECORDING)
                {
                    return new HS1_StartPatientDataRecording(buf, offset);
                }
                // Skipping DataSize moves to the next header. A record whose data runs past endPos
                // ends the loop.
                offset += header.DataSize;
            }
            return null;
        }
    }
}
