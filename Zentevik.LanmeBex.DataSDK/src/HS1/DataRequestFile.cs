/*
 * Builds and parses the "drf" data request file. It carries the common FileHeader, then a
 * 15-character client version, a 12-character retrieval date/time, a transfer mode byte and a
 * 3-character file type. The outgoing constructor takes the client version from the executing
 * assembly, and Serialize stamps the current UTC time each time it is called. The parsing
 * constructor reads the date and time as two 6-character halves, which DecodeRetrievalDateTime
 * converts back into a UTC DateTime.
 */
using System;
using System.IO;

using Zentevik.LanmeBex.DataSDK.Impl;

namespace Zentevik.LanmeBex.DataSDK.HS1
{
    /// <summary>
    /// HS1 device format file request file.
    /// </summary>
    internal class DataRequestFile : FileHeader
    {
        public const string FileID = "drf";
        /// <summary>
        /// The version is computed once per process in the static constructor and shared by every
        /// outgoing request.
        /// </summary>
        private static readonly string mVersion;
        private string mClientVersion;
        private string mDateString;
        private string mTimeString;
        private byte mTransferMode;
        private string mTransFileType;

        static DataRequestFile()
        {                        
            mVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="file_type"></param>
        public DataRequestFile(string file_type)
            : base(FileID)
        {
            if (file_type == null)
            {
                throw new ArgumentNullException("file_type");
            }

            // The length must be exactly 3 because Serialize writes the file type into a
            // 3-character slot.
            if (file_type.Length != 3)
            {
                throw new ArgumentException("file type must be 3 characters");
            }

            mTransFileType = file_type;
            mClientVersion = DataRequestFile.mVersion;

        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="buf"></param>
        /// <param name="offset"></param>
        public DataRequestFile(byte[] buf, ref int offset)
            : base(buf, ref offset)
        {
            this.mClientVersion = SerializationUtil.DeserializeAsciiString(buf, ref offset, 15);
            this.mDateString = SerializationUtil.DeserializeAsciiString(buf, ref offset, 6);
            this.mTimeString = SerializationUtil.DeserializeAsciiString(buf, ref offset, 6);
            // The transfer mode is stored on parse, but Serialize writes 0 in this slot whatever
            // the field holds.
            this.mTransferMode = buf[offset++];
            this.mTransFileType = SerializationUtil.DeserializeAsciiString(buf, ref offset, 3);
        }

        public override void Serialize(Stream s)
        {
            base.Serialize(s);
            SerializationUtil.Serialize(s, mClientVersion, 15);
            // The time is taken at write time, so serializing the same object twice at different
            // moments produces different bytes.
            string d = DataRequestFile.EncodeRetrievalDateTime(DateTime.Now);
            SerializationUtil.Serialize(s, d, 12);
            s.WriteByte(0);        
            SerializationUtil.Serialize(s, mTransFileType, 3);
        }

        public string TransFileType
        {
            get
            {
                return this.mTransFileType;
            }
        }

        public static string EncodeRetrievalDateTime(DateTime t)
        {
            /*
             *     bytes 0-14                 Client Version                  char[15]
             *     bytes 15-26                Retrieval date/time             char[12]
             *     byte  27                   Transfer mode                   char[1]
             *     bytes 28-30                File type to transfer           char[3]
             *     
             */
            t = t.ToUniversalTime();
            // The result is 'Z', a two-digit year, a zero-padded three-digit day of year, then
            // HHmmss. Argument 0 is used for both year and time. Example: year 09, day 45,
            // 08:05:30 UTC gives "Z09045080530", which is 12 characters and fills the slot.
            return string.Format("Z{0:yy}{1:000}{0:HHmmss}",
                                t, t.DayOfYear);
 
        }

        /// <summary>
        /// This is the inverse of EncodeRetrievalDateTime. d is "Z" plus yy plus ddd, and t is
        /// HHmmss. Any malformed input returns null instead of throwing.
        /// </summary>
        public static DateTime? DecodeRetrievalDateTime(string d, string t)
        {
            if (d == null || d.Length != 6)
            {
                return null;
            }

            if (t == null || t.Length != 6)
            {
                return null;
            }

            if (d[0] != 'Z')
            {
                return null;
            }

            DateTime? retVal;
            try
            {
                int year = int.Parse(d.Substring(1, 2));
                int dayOfYear = int.Parse(d.Substring(3));
                int hour = int.Parse(t.Substring(0, 2));
                int min = int.Parse(t.Substring(2, 2));
                int sec = int.Parse(t.Substring(4));

                // Years below 07 are rejected, so accepted dates fall in 2007-2099. A seconds
                // value of 60 passes this check, but the DateTime constructor throws and the catch
                // returns null.
                if (year < 7 || dayOfYear <= 0 || dayOfYear > 366 || hour < 0 || hour > 23
                    || min < 0 || min >= 60 || sec < 0 || sec > 60)
                {
                    return null;
                }

                // The date is built as January 1 of 2000+year plus (dayOfYear - 1) days, e.g. day
                // 32 gives February 1. Day 366 in a non-leap year rolls over to January 1 of the
                // next year.
                DateTime utcT = new DateTime(2000 + year, 1, 1, hour, min, sec).AddDays(dayOfYear - 1);
                // The value is marked UTC because the encoder converts to universal time before
                // formatting.
                retVal = DateTime.SpecifyKind(utcT, DateTimeKind.Utc);
            }
            catch (Exception)
            {
                return null;
            }

            return retVal;
        }
    }
}
