using System.IO;

namespace Zentevik.LanmeBex.DataSDK.HS1
{
    /// <summary>
    /// The .d07 impedance data file, laid out as ECGDataFile.
    /// </summary>
    internal class ZDataFile : ECGDataFile
    {
        public ZDataFile(Stream s)
            : base(s)
        {
        }
    }
}
