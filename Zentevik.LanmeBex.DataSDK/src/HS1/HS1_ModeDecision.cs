using Zentevik.LanmeBex.DataSDK.Common;

namespace Zentevik.LanmeBex.DataSDK.HS1
{
    /// <summary>
    /// Constructs from mode detection event
    /// </summary>
    internal class HS1_ModeDecision : HS1_BaseStruct
    {
        /// <summary>
        /// Converted data as ModeType enumeration
        /// </summary>
        public readonly ModeType Mode;

        /// <summary>
        /// Indicates whether this event is begin of mode or not.
        /// true ... begin , false ... end
        /// </summary>
        public readonly bool BeginFlag;


        /// <summary>
        /// Mode type
        /// </summary>
        public enum ModeType : ushort
        {
            /// <summary></summary>
            MODE_PRE_OS = 0,
            /// <summary></summary>
            MODE_INIT = 1,
            /// <summary></summary>
            MODE_AED = 2,
            /// <summary></summary>
            MODE_TRAINING_SELECTION = 3,
            /// <summary></summary>
            MODE_PERIODIC_SELF_TEST = 4,
            /// <summary></summary>
            MODE_INFO = 5,
            /// <summary></summary>
            MODE_INSERT_CARTRIDGE = 6,
            /// <summary></summary>
            MODE_BATTERY_INSERT = 7,
            /// <summary></summary>
            MODE_BATTERY_INSERT_INSERT_CARTRIDGE = 8,
            /// <summary></summary>
            MODE_ADMIN = 9,
            /// <summary></summary>
            MODE_TOOLBOX = 10,
            /// <summary></summary>
            MODE_SHUTDOWN = 11
        }


        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="ev_data">raw cdr data</param>
        public HS1_ModeDecision(byte[] ev_data)
        {
            // Four bytes are needed: the mode code in bytes 0-1 and the begin/end flag in bytes
            // 2-3, both big-endian.
            CheckDataLength(4, ev_data);
            // The mode code is cast without a range check, so a code above 11 becomes an unnamed
            // ModeType value instead of an error.
            Mode = (ModeType)BigEndian.ToUInt16(ev_data);
            int offset = 2;
            ushort flag = BigEndian.ToUInt16(ev_data, ref offset);
            // Any nonzero flag word means the mode begins; only zero means it ends.
            BeginFlag = flag != 0;
        }
    }
}
