using Zentevik.LanmeBex.DataSDK.Common;

namespace Zentevik.LanmeBex.DataSDK.HS1
{
    /// <summary>
    /// Constructs from training event
    /// </summary>
    internal class HS1_Training : HS1_BaseStruct
    {
        /// <summary>
        /// Simple or Complete mode
        /// </summary>
        public readonly short TrainingMode;
        /// <summary>
        /// Complete Training only, I/E setting
        /// </summary>
        public readonly bool BeginFlag;
        /// <summary>
        /// Which one of ABC scenario
        /// </summary>
        public readonly short Scenario;

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="ev_data">raw cdr data</param>
        public HS1_Training(byte[] ev_data)
        {
            // Five bytes: a 2-byte mode, a 1-byte flag, then a 2-byte scenario. The flag is a
            // single byte, so the scenario starts at offset 3.
            CheckDataLength(5, ev_data);
            int offset = 0;
            TrainingMode = BigEndian.ToInt16(ev_data, ref offset);
            // offset++ advances past the single flag byte so that Scenario is read from offset 3.
            BeginFlag = ev_data[offset++] != 0;
            Scenario = BigEndian.ToInt16(ev_data, ref offset);
        }
    }
}
