using System;
using System.IO;

using Zentevik.LanmeBex.DataSDK.Common;

namespace Zentevik.LanmeBex.DataSDK.HS1
{
    /// <summary>
    /// FRx layout (26 bytes) followed by one more big-endian 16-bit setting, 28 bytes in all.
    /// </summary>
    public class G5Configuration : FRxConfiguration
    {
        internal new const UInt16 DATA_SIZE = 28;

        private UInt16 mExtendedSetting;

        internal G5Configuration(byte[] buf, ref int offset)
        {
            this.Deserialize(buf, ref offset);
        }

        public override void Serialize(Stream s)
        {
            base.Serialize(s);
            s.Write(BigEndian.GetBytes(mExtendedSetting), 0, 2);
        }

        protected override void Deserialize(byte[] buf, ref int offset)
        {
            base.Deserialize(buf, ref offset);
            mExtendedSetting = BigEndian.ToUInt16(buf, ref offset);
        }

        internal override UInt16 DataSize
        {
            get
            {
                return DATA_SIZE;
            }
        }

        /// <summary>
        /// The setting at bytes 26-27 that the G5 adds to the FRx layout, kept as its raw value.
        /// </summary>
        public UInt16 ExtendedSetting
        {
            get
            {
                return mExtendedSetting;
            }
            set
            {
                mExtendedSetting = value;
            }
        }
    }
}
