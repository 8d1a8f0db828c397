using System;
using System.IO;

using Zentevik.LanmeBex.DataSDK.Common;

namespace Zentevik.LanmeBex.DataSDK.HS1
{
    /// <summary>
    /// The .d20 device event history: header, device info record, then the CDR records of all
    /// the device's power cycles.
    /// </summary>
    internal class DeviceEventHistoryFile : FileHeader
    {
        private DeviceInfoRecord mDeviceInfoRec;
        private byte[] mRecords;

        public DeviceEventHistoryFile(Stream s)
            : base(s)
        {
            byte[] buf = new byte[DeviceInfoRecord.SIZE];
            int length = IoUtil.Read(s, buf);
            if (length != buf.Length)
            {
                throw new LanmeBexException("HS1 device event history too short, reading {0} bytes, got {1} bytes", buf.Length, length);
            }
            int offset = 0;
            mDeviceInfoRec = new DeviceInfoRecord(buf, ref offset);
            using (MemoryStream records = new MemoryStream())
            {
                IoUtil.Copy(s, records);
                mRecords = records.ToArray();
            }
        }

        /// <summary>
        /// One PatientUse for each power cycle (from a record beginning the init mode to the next
        /// such record) that holds a start patient data record, with that use's channels of the
        /// .ecz. E.g. three power-ons of which the 1st and 3rd recorded a patient give two uses.
        /// </summary>
        public CaseCandidateCollection DivideUsage(ECZDataFile ecz)
        {
            CaseCandidateCollection uses = new CaseCandidateCollection();
            int cycle_start = 0;
            int offset = 0;
            while (offset + RecordHeader.SIZE <= mRecords.Length)
            {
                int record_start = offset;
                RecordHeader header = new RecordHeader(mRecords, ref offset);
                if (offset + header.DataSize > mRecords.Length)
                {
                    offset = record_start;
                    break;
                }
                if (header.OpCode == CdrSystemEventType.CDR_EVENT_MODE && record_start > cycle_start)
                {
                    byte[] data = new byte[header.DataSize];
                    Array.Copy(mRecords, offset, data, 0, data.Length);
                    HS1_ModeDecision mode = new HS1_ModeDecision(data);
                    if (mode.BeginFlag && mode.Mode == HS1_ModeDecision.ModeType.MODE_INIT)
                    {
                        AddUse(uses, ecz, cycle_start, record_start);
                        cycle_start = record_start;
                    }
                }
                offset += header.DataSize;
            }
            AddUse(uses, ecz, cycle_start, offset);
            return uses;
        }

        private void AddUse(CaseCandidateCollection uses, ECZDataFile ecz, int cycle_start, int cycle_end)
        {
            if (cycle_end <= cycle_start)
            {
                return;
            }
            HS1_StartPatientDataRecording start = HS1_StartPatientDataRecording.FindEvent(mRecords, cycle_start, cycle_end - cycle_start);
            if (start != null)
            {
                byte[] records = new byte[cycle_end - cycle_start];
                Array.Copy(mRecords, cycle_start, records, 0, records.Length);
                uses.Add(new PatientUse(this, mDeviceInfoRec, start.UseCount, records, ecz.GetUseData(start.UseCount)));
            }
        }
    }
}
