/*
 * Wraps one configuration in a "dat" file. The file is laid out as the common FileHeader, a
 * DeviceInfoRecord, a RecordHeader tagged UNIT_CONFIG with the configuration's byte size, and then
 * the configuration body. When built from a configuration, the size comes from its DataSize. When
 * parsing, the parts are read in the same order, and the size in the record header picks which
 * configuration class decodes the body.
 */
using System.IO;

using Zentevik.LanmeBex.DataSDK.Impl;

namespace Zentevik.LanmeBex.DataSDK.HS1
{
    internal class HS1ConfigurationDataFile : FileHeader
    {
        public const string FileID = "dat";

        private DeviceInfoRecord mDeviceInfoRecord;
        private RecordHeader mRecordHeader;
        private HS1ConfigurationBase mConfiguration;

        public HS1ConfigurationDataFile(HS1ConfigurationBase config)
            : base(FileID)
        {
            this.mDeviceInfoRecord = new DeviceInfoRecord();
            // The record header takes its size from the configuration, which lets a parser choose
            // the matching subclass.
            this.mRecordHeader = new RecordHeader(CdrSystemEventType.UNIT_CONFIG, config.DataSize);
            this.mConfiguration = config;
        }

        public HS1ConfigurationDataFile(byte[] buf, ref int offset)
            : base(buf, ref offset)
        {
            this.mDeviceInfoRecord = new DeviceInfoRecord(buf, ref offset);
            this.mRecordHeader = new RecordHeader(buf, ref offset);

            // The size is the only thing that identifies the configuration type: 22 means HS1 and
            // 26 means FRx. C# requires distinct case constants, so G5Configuration.DATA_SIZE must
            // differ from both. Any other size throws.
            switch (this.mRecordHeader.DataSize)
            {
                case HS1Configuration.DATA_SIZE:
                    this.mConfiguration = new HS1Configuration(buf, ref offset);
                    break;

                case FRxConfiguration.DATA_SIZE:
                    this.mConfiguration = new FRxConfiguration(buf, ref offset);
                    break;

                case G5Configuration.DATA_SIZE:
                    this.mConfiguration = new G5Configuration(buf, ref offset);
                    break;

                default:
                    throw new DeserializationException("DataSize not of HS1, FRx or G5 configuration", buf, offset);
            }
        }

        /// <summary>
        /// The write order must match the parsing constructor, or the offsets would no longer line
        /// up when the file is read back.
        /// </summary>
        public override void Serialize(Stream s)
        {
            base.Serialize(s);
            this.mDeviceInfoRecord.Serialize(s);
            this.mRecordHeader.Serialize(s);
            this.mConfiguration.Serialize(s);
        }

        public DeviceInfoRecord DeviceInfo
        {
            get
            {
                return this.mDeviceInfoRecord;
            }
        }

        public HS1ConfigurationBase ConfigurationData
        {
            get
            {
                return this.mConfiguration;
            }
        }
    }
}
