using System;
using System.Globalization;
using System.IO;
using System.Text;

namespace Zentevik.LanmeBex.DataSDK.HS1
{
    /// <summary>
    /// The .tim file beside a .pud: the incident start time as ASCII text yyyyMMddHHmmss, local
    /// time.
    /// </summary>
    internal class TimFile
    {
        private DateTime mIncidentStartTime;

        public TimFile(Stream s)
        {
            using (StreamReader reader = new StreamReader(s, Encoding.ASCII))
            {
                mIncidentStartTime = DateTime.ParseExact(reader.ReadToEnd().Trim(), "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
            }
        }

        public DateTime IncidentStartTime
        {
            get
            {
                return mIncidentStartTime;
            }
        }
    }
}
