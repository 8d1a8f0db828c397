using System.IO;

using Zentevik.LanmeBex.DataSDK.Common;
using Zentevik.LanmeBex.DataSDK.Hic;
using Zentevik.LanmeBex.DataSDK.Impl;

namespace Zentevik.LanmeBex.DataSDK.HS1
{
    /// <summary>
    /// One patient use split from a device event history; Load stores it as the .d23, .d06, .d30
    /// and .d07 members the HS1 loader opens.
    /// </summary>
    internal class PatientUse : CaseCandidate
    {
        private DeviceInfoRecord mDeviceInfoRec;
        private string mSerialNum;
        private uint mUseRecordId;
        private uint mSequenceCount;
        private byte[] mRecords;
        private byte[][] mChannels;
        private string mPath;
        private string mFile;

        /// <param name="history">header giving serial number and use record id</param>
        /// <param name="sequence_count">the use count of the use</param>
        /// <param name="records">the CDR records of the use's power cycle</param>
        /// <param name="channels">ECG, CMC and Z as ECZDataFile.GetUseData gives them, or null</param>
        internal PatientUse(FileHeader history, DeviceInfoRecord dev_rec, uint sequence_count, byte[] records, byte[][] channels)
        {
            mDeviceInfoRec = dev_rec;
            mSerialNum = history.SerialNum;
            mUseRecordId = history.UseRecordId;
            mSequenceCount = sequence_count;
            mRecords = records;
            mChannels = channels;
            mDeviceInfo = new HS1DeviceInfo(dev_rec);
        }

        /// <summary>
        /// E.g. serial "A05C-00123", use record 7, sequence 2 give "A05C-00123-7-2".
        /// </summary>
        public static string PatientUseID(string serial_num, uint use_record_id, uint sequence_count)
        {
            return string.Format("{0}-{1}-{2}", serial_num.Trim(), use_record_id, sequence_count);
        }

        public void SetCandidateFilePathInfo(string directory, string file_name)
        {
            mPath = directory;
            mFile = file_name;
        }

        public override bool Load(IDataStore data_store, string case_id)
        {
            if (case_id == null)
            {
                return false;
            }

            using (IHicWriter hic = HicUtility.GetWriter(Path.Combine(data_store.Path, case_id + LocalFileDataStore.FILE_EXT)))
            {
                hic.Create(HicUtility.GetMemberFilenameMap());
                using (Stream s = hic.Add(case_id + "." + FileHeader.FileID_PatientEvents))
                {
                    NewHeader(FileHeader.FileID_PatientEvents).Serialize(s);
                    mDeviceInfoRec.Serialize(s);
                    s.Write(BigEndian.GetBytes(mSequenceCount), 0, 4);
                    s.Write(mRecords, 0, mRecords.Length);
                }
                for (int c = 0; mChannels != null && c < mChannels.Length; c++)
                {
                    using (Stream s = hic.Add(case_id + "." + ECZDataFile.Channels[c]))
                    {
                        // Lead data file: header, type byte and a skipped byte, start time, samples.
                        NewHeader(ECZDataFile.Channels[c]).Serialize(s);
                        s.Write(new byte[2], 0, 2);
                        s.Write(mChannels[c], 0, mChannels[c].Length);
                    }
                }
                if (mTimestamp != null)
                {
                    Zentevik.LanmeBex.DataSDK.CaseLoader.SetIncidentCaseStartTime(hic, mTimestamp.Value, TimestampType.LoadtimeOverride);
                }
            }
            return true;
        }

        private FileHeader NewHeader(string file_id)
        {
            FileHeader header = new FileHeader(file_id);
            header.SerialNum_override = mSerialNum;
            header.UseRecordId = mUseRecordId;
            return header;
        }

        public override string CandidateId
        {
            get
            {
                return PatientUseID(mSerialNum, mUseRecordId, mSequenceCount);
            }
        }

        public override string FolderPath
        {
            get
            {
                return mPath;
            }
        }

        public override string CaseFile
        {
            get
            {
                return mFile;
            }
        }

        public override string Source
        {
            get
            {
                return "HS1";
            }
        }
    }
}
