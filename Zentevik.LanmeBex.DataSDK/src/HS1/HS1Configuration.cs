/*
 * Defines the configuration block shared by HS1-family devices. The abstract base holds nine
 * common settings, each serialized as a 2-byte big-endian value, 18 bytes in all. HS1Configuration
 * appends its two CPR settings for a total of 22 bytes. In both Serialize and Deserialize, the
 * derived class calls the base first, so the base fields always lead the buffer and subclasses
 * append after them. DataSize reports each subclass's total size, which container files write and
 * later use to pick the class when parsing. Property setters reject undefined enum values, while
 * Deserialize assigns the fields directly.
 */
using System;
using System.Text;
using System.IO;

using Zentevik.LanmeBex.DataSDK.Common;
using Zentevik.LanmeBex.DataSDK.Impl;


namespace Zentevik.LanmeBex.DataSDK.HS1
{
    /// <summary>
    /// Subclasses add their own fields after these nine and must override DataSize to match the
    /// bytes they write.
    /// </summary>
    public abstract class HS1ConfigurationBase
    {
        private SpeakerVolumeType mSpeakerVolume;
        private bool mPstOut;
        private bool mEcgOut;

        private ShockSeriesType mShockSeries;

        private ShockSeriesIntervalType mShockSeriesInterval;

        private EmsPromptType mPromptEms;

        private PauseType mPauseType;
        private PauseIntervalType mProtocolPause;
        private PauseIntervalType mNsaPause;

        /// <summary>
        /// These defaults matter only for configurations built in code to send. The parsing
        /// constructors overwrite every field through Deserialize.
        /// </summary>
        protected HS1ConfigurationBase()
        {
            mSpeakerVolume = SpeakerVolumeType.VOL_1;
            mPstOut = false;
            mEcgOut = false;

            mShockSeries = ShockSeriesType.SHOCK_SERIES_1;
            mShockSeriesInterval = ShockSeriesIntervalType.SHOCK_INTERVAL_1;
            mPromptEms = EmsPromptType.EMS_PROMPT_NONE;

            mPauseType =PauseType.PROTOCOL_SMART_NSA;
            mProtocolPause = PauseIntervalType.PAUSE_INTERVAL_05;
            mNsaPause = PauseIntervalType.PAUSE_INTERVAL_05;
        }

        public virtual void Serialize(Stream s)
        {
            // The order of fields here must match Deserialize exactly, because the format carries
            // no tags. Each enum is cast to Int16, so its values must fit in 16 bits.
            s.Write(BigEndian.GetBytes((Int16)mSpeakerVolume), 0, 2);
            // Booleans are written as 1 or 0 in two bytes. Deserialize treats any nonzero value as
            // true.
            s.Write(BigEndian.GetBytes((Int16)(mPstOut ? 1 : 0)), 0, 2);
            s.Write(BigEndian.GetBytes((Int16)(mEcgOut ? 1 : 0)), 0, 2);

            s.Write(BigEndian.GetBytes((Int16)mShockSeries), 0, 2);
            s.Write(BigEndian.GetBytes((Int16)mShockSeriesInterval), 0, 2);
            s.Write(BigEndian.GetBytes((Int16)mPromptEms), 0, 2);

            s.Write(BigEndian.GetBytes((Int16)mPauseType), 0, 2);
            s.Write(BigEndian.GetBytes((Int16)mProtocolPause), 0, 2);
            s.Write(BigEndian.GetBytes((Int16)mNsaPause), 0, 2);
        }

        /// <summary>
        /// Produces the serialized configuration as a byte array.
        /// </summary>
        public byte[] Serialize()
        {
            using (var s = new MemoryStream())
            {
                this.Serialize(s);
                // MemoryStream may grow its buffer past the written length. Setting Capacity to
                // Length trims it, so GetBuffer returns exactly the written bytes, e.g. 22 for
                // HS1Configuration. Without this the array would carry unused trailing bytes.
                s.Capacity = (int)s.Length;
                return s.GetBuffer();
            }
        }

        /// <summary>
        /// Reads the nine fields in the same order Serialize writes them, advancing the caller's
        /// offset so subclasses can continue from where the base stops.
        /// </summary>
        protected virtual void Deserialize(byte[] buf, ref int offset)
        {
            mSpeakerVolume = (SpeakerVolumeType)SerializationUtil.DeserializeEnum(typeof(SpeakerVolumeType), buf, ref offset);
            // A raw value of 0 becomes false, and 1 or any other nonzero value becomes true.
            mPstOut = BigEndian.ToInt16(buf, ref offset) != 0;
            mEcgOut = BigEndian.ToInt16(buf, ref offset) != 0;

            mShockSeries = (ShockSeriesType)SerializationUtil.DeserializeEnum(typeof(ShockSeriesType), buf, ref offset);
            mShockSeriesInterval = (ShockSeriesIntervalType)SerializationUtil.DeserializeEnum(typeof(ShockSeriesIntervalType), buf, ref offset);
            mPromptEms = (EmsPromptType)SerializationUtil.DeserializeEnum(typeof(EmsPromptType), buf, ref offset);

            mPauseType = (PauseType)SerializationUtil.DeserializeEnum(typeof(PauseType), buf, ref offset);
            mProtocolPause = (PauseIntervalType)SerializationUtil.DeserializeEnum(typeof(PauseIntervalType), buf, ref offset);
            mNsaPause = (PauseIntervalType)SerializationUtil.DeserializeEnum(typeof(PauseIntervalType), buf, ref offset);
        }

        public bool PstOut
        {
            get
            {
                return mPstOut;
            }
            set
            {
                mPstOut = value;
            }
        }

        public bool EcgOut
        {
            get
            {
                return mEcgOut;
            }
            set
            {
                mEcgOut = value;
            }
        }

        public SpeakerVolumeType SpeakerVolume
        {
            set
            {
                // For example, (SpeakerVolumeType)99 throws ArgumentException here unless 99 is a
                // defined member. The same check guards every enum setter below.
                if (!Enum.IsDefined(typeof(SpeakerVolumeType), value))
                {
                    throw new ArgumentException("value not in enum SpeakerVolumeType");
                }
                mSpeakerVolume = value;
            }
            get
            {
                return mSpeakerVolume;
            }
        }

        public ShockSeriesType ShockSeries
        {
            set
            {
                if (!Enum.IsDefined(typeof(ShockSeriesType), value))
                {
                    throw new ArgumentException("value not in enum ShockSeriesType");
                }
                mShockSeries = value;
            }
            get
            {
                return mShockSeries;
            }
        }

        public ShockSeriesIntervalType ShockSeriesInterval
        {
            set
            {
                if (!Enum.IsDefined(typeof(ShockSeriesIntervalType), value))
                {
                    throw new ArgumentException("value not in enum ShockSeriesIntervalType");
                }
                mShockSeriesInterval = value;
            }
            get
            {
                return mShockSeriesInterval;
            }
        }

        public EmsPromptType PromptEms
        {
            set
            {
                if (!Enum.IsDefined(typeof(EmsPromptType), value))
                {
                    throw new ArgumentException("value not in enum EmsPromptType");
                }
                mPromptEms = value;
            }
            get
            {
                return mPromptEms;
            }
        }

        public PauseType PauseType
        {
            set
            {
                if (!Enum.IsDefined(typeof(PauseType), value))
                {
                    throw new ArgumentException("value not in enum PauseType");
                }
                mPauseType = value;
            }
            get
            {
                return mPauseType;
            }
        }

        public PauseIntervalType ProtocolPause
        {
            set
            {
                if (!Enum.IsDefined(typeof(PauseIntervalType), value))
                {
                    throw new ArgumentException("value not in enum PauseIntervalType");
                }
                mProtocolPause = value;
            }
            get
            {
                return mProtocolPause;
            }
        }

        public PauseIntervalType NsaPause
        {
            set
            {
                if (!Enum.IsDefined(typeof(PauseIntervalType), value))
                {
                    throw new ArgumentException("value not in enum PauseIntervalType");
                }
                mNsaPause = value;
            }
            get
            {
                return mNsaPause;
            }
        }

        /// <summary>
        /// This is the total serialized size of the concrete configuration, base included.
        /// HS1ConfigurationDataFile writes it into the record header, and when parsing it matches
        /// the size against each subclass's DATA_SIZE.
        /// </summary>
        internal abstract UInt16 DataSize
        {
            get;
        }
    }

    public class HS1Configuration : HS1ConfigurationBase
    {
        /// <summary>
        /// The size is 22: the base's nine 2-byte fields plus two 2-byte CPR fields.
        /// </summary>
        internal const UInt16 DATA_SIZE = 22;

        private CprPromptType mCprPrompt;

        private CprCompressionRateType mCprCompressRate;

        public HS1Configuration()
            : base()
        {
            // Only configurations built in code use these CPR defaults. Parsed ones take their
            // values from the buffer.
            mCprPrompt = CprPromptType.CPR_LONG;
            mCprCompressRate = CprCompressionRateType.CPR_COMPRESSION_RATE_100;
        }

        public HS1Configuration(byte[] data)
            : base()
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }

            // Only the minimum length is checked, so extra bytes after the first 22 are ignored.
            if (data.Length < DATA_SIZE)
            {
                throw new ArgumentException("data buffer too small");
            }

            int offset = 0;
            this.Deserialize(data, ref offset);
        }

        public HS1Configuration(Stream s)
            : base()
        {
            if (s == null)
            {
                throw new ArgumentNullException("stream");
            }

            byte[] config = new byte[DATA_SIZE];
            // A single Read call must return all 22 bytes, or EndOfStreamException is thrown.
            int length = s.Read(config, 0, config.Length);
            if (length != config.Length)
            {
                throw new EndOfStreamException(string.Format("Got {0} bytes while trying to read {1} bytes", length, config.Length));
            }

            int offset = 0;
            Deserialize(config, ref offset);
        }

        /// <summary>
        /// This is the container parsing path. It makes no null or length check and leaves the
        /// offset just past this configuration's fields.
        /// </summary>
        internal HS1Configuration(byte[] buf, ref int offset)
        {
            this.Deserialize(buf, ref offset);
        }

        public override void Serialize(Stream s)
        {
            base.Serialize(s);
            // The two CPR values follow the base's 18 bytes, at offsets 18 and 20 of the block.
            // FRxConfiguration then appends after them.
            s.Write(BigEndian.GetBytes((Int16)mCprPrompt), 0, 2);
            s.Write(BigEndian.GetBytes((Int16)mCprCompressRate), 0, 2);
        }

        protected override void Deserialize(byte[] buf, ref int offset)
        {
            base.Deserialize(buf, ref offset);

            // These are read after the base fields, the same order Serialize writes them.
            mCprPrompt = (CprPromptType)SerializationUtil.DeserializeEnum(typeof(CprPromptType), buf, ref offset);
            mCprCompressRate = (CprCompressionRateType)SerializationUtil.DeserializeEnum(typeof(CprCompressionRateType), buf, ref offset);
        }

        internal override UInt16 DataSize
        {
            get
            {
                return DATA_SIZE;
            }
        }

        #region accessor funcs
        public CprPromptType CprPrompt
        {
            set
            {
                if (!Enum.IsDefined(typeof(CprPromptType), value))
                {
                    throw new ArgumentException("value not in enum CprPromptType");
                }
                mCprPrompt = value;
            }
            get
            {
                return mCprPrompt;
            }
        }

        public CprCompressionRateType CprCompressRate
        {
            set
            {
                if (!Enum.IsDefined(typeof(CprCompressionRateType), value))
                {
                    throw new ArgumentException("value not in enum CprCompressionRateType");
                }
                mCprCompressRate = value;
            }
            get
            {
                return mCprCompressRate;
            }
        }
        #endregion
    }
}
