/*
 * FRxConfiguration extends HS1Configuration with two CPR ventilation prompt settings, for adults
 * and for children. They are stored as two more 2-byte big-endian values after the base 22 bytes.
 * All three parsing constructors end in the Deserialize override, which lets the base class read
 * its fields first and then reads these two. Serialize follows the same order, so the base fields
 * always come first in the buffer.
 */
using System;
using System.Text;
using System.IO;

using Zentevik.LanmeBex.DataSDK.Common;
using Zentevik.LanmeBex.DataSDK.Impl;

namespace Zentevik.LanmeBex.DataSDK.HS1
{
    public class FRxConfiguration : HS1Configuration
    {
        /// <summary>
        /// The size is 26: the 22 bytes of HS1Configuration plus two 2-byte prompts.
        /// HS1ConfigurationDataFile uses this value to recognize an FRx record.
        /// </summary>
        internal const UInt16 DATA_SIZE = 26;

        private CprVentPromptType mCprAdultVentilationPrompt = CprVentPromptType.CPR_PROMPT_NO_VENT;

        private CprVentPromptType mCprPedsVentilationPrompt = CprVentPromptType.CPR_PROMPT_NO_VENT;

        public FRxConfiguration()
            : base()
        {
        }

        public FRxConfiguration(byte[] data)
            : base()
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }

            // Only the minimum length is checked, so longer arrays are accepted and bytes after
            // the first 26 are ignored.
            if (data.Length < DATA_SIZE)
            {
                throw new ArgumentException("data buffer too small");
            }

            int offset = 0;
            this.Deserialize(data, ref offset);
        }

        public FRxConfiguration(Stream s)
            : base()
        {
            if (s == null)
            {
                throw new ArgumentNullException("stream");
            }

            byte[] config = new byte[DATA_SIZE];
            // A single Read call must return all 26 bytes, or EndOfStreamException is thrown.
            int length = s.Read(config, 0, config.Length);
            if (length != config.Length)
            {
                throw new EndOfStreamException(string.Format("Got {0} bytes while trying to read {1} bytes", length, config.Length));
            }

            int offset = 0;
            Deserialize(config, ref offset);
        }

        /// <summary>
        /// This constructor is used when parsing a container buffer. It advances the shared offset
        /// past the configuration and makes no null or length check of its own.
        /// </summary>
        internal FRxConfiguration(byte[] buf, ref int offset)
        {
            this.Deserialize(buf, ref offset);
        }

        public override void Serialize(Stream s)
        {
            base.Serialize(s);
            // The two prompts are written as UInt16, while the base writes Int16; both take 2
            // bytes big-endian. The order must match Deserialize.
            s.Write(BigEndian.GetBytes((UInt16)mCprAdultVentilationPrompt), 0, 2);
            s.Write(BigEndian.GetBytes((UInt16)mCprPedsVentilationPrompt), 0, 2);
        }

        protected override void Deserialize(byte[] buf, ref int offset)
        {
            base.Deserialize(buf, ref offset);

            // The prompts are read in the same order Serialize writes them. They are assigned
            // directly, so the setters' enum check does not apply here.
            this.mCprAdultVentilationPrompt = (CprVentPromptType)SerializationUtil.DeserializeEnum(typeof(CprVentPromptType), buf, ref offset);
            this.mCprPedsVentilationPrompt = (CprVentPromptType)SerializationUtil.DeserializeEnum(typeof(CprVentPromptType), buf, ref offset);
        }

        internal override UInt16 DataSize
        {
            get
            {
                return DATA_SIZE;
            }
        }

        #region accessor funcs
        public CprVentPromptType CprAdultVentilationPrompt
        {
            set
            {
                // Enum.IsDefined rejects any integer cast to CprVentPromptType that has no named
                // member.
                if (!Enum.IsDefined(typeof(CprVentPromptType), value))
                {
                    throw new ArgumentException("value not in enum CprVentPromptType");
                }
                mCprAdultVentilationPrompt = value;
            }
            get
            {
                return mCprAdultVentilationPrompt;
            }
        }

        public CprVentPromptType CprPedsVentilationPrompt
        {
            set
            {
                if (!Enum.IsDefined(typeof(CprVentPromptType), value))
                {
                    throw new ArgumentException("value not in enum CprVentPromptType");
                }
                mCprPedsVentilationPrompt = value;
            }
            get
            {
                return mCprPedsVentilationPrompt;
            }
        }
        #endregion
    }
}
