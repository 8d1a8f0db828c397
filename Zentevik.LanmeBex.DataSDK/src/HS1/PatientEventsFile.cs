using System.IO;

using Zentevik.LanmeBex.DataSDK.Common;

namespace Zentevik.LanmeBex.DataSDK.HS1
{
    /// <summary>
    /// The .d23 patient events file: header, device info record, patient use sequence count (4,
    /// big-endian), then the CDR records from offset 214 on.
    /// </summary>
    internal class PatientEventsFile : FileHeader
    {
        private DeviceInfoRecord mDeviceInfoRec;
        private uint mPatientUseSequenceCount;

        /// <summary>
        /// Reads up to the first record and leaves the stream there.
        /// </summary>
        public PatientEventsFile(Stream s)
            : base(s)
        {
            byte[] buf = new byte[DeviceInfoRecord.SIZE + 4];
            int length = IoUtil.Read(s, buf);
            if (length != buf.Length)
            {
                throw new LanmeBexException("HS1 patient events file too short, reading {0} bytes, got {1} bytes", buf.Length, length);
            }
            int offset = 0;
            mDeviceInfoRec = new DeviceInfoRecord(buf, ref offset);
            mPatientUseSequenceCount = BigEndian.ToUInt32(buf, ref offset);
        }

        public DeviceInfoRecord DeviceInfoRec
        {
            get
            {
                return mDeviceInfoRec;
            }
        }

        /// <summary>
        /// Which use of the device's history this file holds; 0 in a file taken from the device
        /// as one use.
        /// </summary>
        public uint PatientUseSequenceCount
        {
            get
            {
                return mPatientUseSequenceCount;
            }
        }
    }
}
