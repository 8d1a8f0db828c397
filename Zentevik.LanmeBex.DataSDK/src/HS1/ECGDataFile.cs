using System.IO;

using Zentevik.LanmeBex.DataSDK.Common;

namespace Zentevik.LanmeBex.DataSDK.HS1
{
    /// <summary>
    /// HS1 lead data file (.d06; CMCDataFile and ZDataFile read .d30 and .d07 the same way): the
    /// CodLeadDataFile layout, header, type byte, a skipped byte and the start time in ms, then
    /// 16-bit samples, but all big-endian.
    /// </summary>
    internal class ECGDataFile : FileHeader
    {
        private int mStartTime;
        private int mDataLength;

        public ECGDataFile(Stream s)
            : base(s)
        {
            byte[] dh = new byte[6];
            int length = IoUtil.Read(s, dh);
            if (length != dh.Length)
            {
                throw new LanmeBexException("HS1 Lead Data data header read error, reading {0}, got {1} bytes", dh.Length, length);
            }

            int i = 2;
            mStartTime = BigEndian.ToInt32(dh, ref i);
            using (MemoryStream data = new MemoryStream())
            {
                IoUtil.Copy(s, data);
                mDataLength = (int)(data.Length / 2);
            }
        }

        /// <summary>
        /// Milliseconds from power on to the first sample.
        /// </summary>
        public int StartTime
        {
            get
            {
                return mStartTime;
            }
        }

        /// <summary>
        /// Number of 2-byte samples.
        /// </summary>
        public int DataLength
        {
            get
            {
                return mDataLength;
            }
        }
    }
}
