using System.IO;

namespace Zentevik.LanmeBex.DataSDK.HS1
{
    /// <summary>
    /// The .d30 CMC data file, laid out as ECGDataFile.
    /// </summary>
    internal class CMCDataFile : ECGDataFile
    {
        public CMCDataFile(Stream s)
            : base(s)
        {
        }
    }
}
