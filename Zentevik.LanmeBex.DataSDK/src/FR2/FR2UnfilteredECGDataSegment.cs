using System;
using System.IO;
using Zentevik.LanmeBex.DataSDK.ErXml;
using Zentevik.LanmeBex.DataSDK.Impl;


namespace Zentevik.LanmeBex.DataSDK.FR2
{
    /// <summary>
    /// ECG Data Segment to support FR2 unfiltered ECG data files, 
    /// since these are not of standard format
    /// </summary>
    internal class FR2UnfilteredECGDataSegment
        : ECGDataSegment
        , IRenderingHints
    {
        private string mFilename;

        /// <summary>
        /// ECG data segment of this type are created at the time the case is loaded.
        /// </summary>
        /// <param name="incident_case">reference to its owning incident case</param>
        /// <param name="segment_id">Index/id of this segment(unique within its case)</param>
        /// <param name="start_msec">time (in millisecs) from the beginning of the case.</param>
        /// <param name="n_samples">number of samples</param>
        /// <param name="file_offset">offset from the begining of physioarchive file</param>
        public FR2UnfilteredECGDataSegment(FR2IncidentCase incident_case, int segment_id
            , int start_msec, int n_samples, int file_offset)
            : base(incident_case)
        {
            // Also set by the field initializer; assigned here before it is used to find the
            // member.
            ECGFilenameExtension = ".d06";
            mBigEndian = true;
            mFileOffset = file_offset;
            mStartTime = start_msec;
            // 200 samples per second, 16-bit big-endian samples at file_offset.
            mSampleRate = 200;
            mNSamples = n_samples;
            mBitsPerSample = 16;
            mLeadID = ECGLeadLUT.Lookup("padsUnfiltered");

            // One count is 0.0025 of the unit; ±2.0 covers 1600 counts.
            mLSBUnit = 0.0025m;
            mScaleMax = 2.0m;
            mScaleMin = -2.0m;

            // Channel 4 for unfiltered data; the filtered subclass overrides it to 0.
            mChannelID = 4; 
            mSegmentID = segment_id;

            //// Locate the actual physio file
            string[] matches = incident_case.GetMembersOfExtension(ECGFilenameExtension);
            if ((matches != null) && (matches.GetLength(0) > 0))
            {
                mFilename = matches[0];
            }
            else
            {
                throw new FileNotFoundException(string.Format("FR2 ecg file {0} not found in case {1}", ECGFilenameExtension, incident_case.IncidentCaseId));
            }
        }

        /// <summary>
        /// Used by <see cref="FR2ECGDataSegment"/> to construct raw ECG that can successively be
        /// filtered. Not intended for direct use.
        /// </summary>
        /// <remarks>
        /// This is a delicate operation since the ECG unfiltered class data
        /// segment is also a data member of the filtered ECG class, it has to
        /// be shallow copied except the few attributes that need to differ.
        /// </remarks>
        /// <param name="another"></param>
        /// <param name="new_segment_id"></param>
        public FR2UnfilteredECGDataSegment(FR2UnfilteredECGDataSegment another, int new_segment_id)
            : this(another)  // shallow copy
        {
            // prepare for serialization
            mLeadID = ECGLeadLUT.Lookup("padsUnfiltered");
            mChannelID = 4;
            mSegmentID = new_segment_id;
        }

        public readonly string ECGFilenameExtension = ".d06";

        /// <summary>
        /// Copy constructor 
        /// </summary>
        /// <param name="another"></param>
        protected FR2UnfilteredECGDataSegment(FR2UnfilteredECGDataSegment another)
            : base(another)
        {
            mFilename = another.mFilename;
        }

        public override bool IsProprietary
        {
            get
            {
                return true;
            }
        }
 
        protected override Stream DataStream
        {
            get
            {
                if (mFilename != null)
                {
                    return mCase.SubDataStream(mFilename);
                }
                else
                {
                    return null;
                }
            }
        }

        #region IRenderingHints Members

        public int Ymax_mm
        {
            get
            {
                return (int)Math.Ceiling( (double)ScaleMax / Yunit_per_mm );
            }
        }

        public int Ymin_mm
        {
            get
            {
                return (int)Math.Floor( (double)ScaleMin / Yunit_per_mm );
            }
        }

        public float Yunit_per_mm
        {
            get
            {
                return (float)((mScaleMax - mScaleMin) / Yheight_mm);
            }
        }

        public float Xmsec_per_mm
        {
            get
            {
                return (float)(1000.0/25.0);
            }
        }

        public int Yheight_mm
        {
            get
            {
                return 40;
            }
        }

        public float Ymax
        {
            get
            {
                return (float)ScaleMax;
            }
        }

        public float Ymin
        {
            get
            {
                return (float)ScaleMin;
            }
        }

        public string Yunit
        {
            get
            {
                return Unit.ToString();
            }
        }

        #endregion


        /// <summary>
        /// This method is called to create a clone from current object without
        /// knowing its precise type.  See the base class definition for more detail.
        /// </summary>
        /// <returns></returns>
        override public ECGDataSegment IntelligentClone()
        {
            return new FR2UnfilteredECGDataSegment(this);
        }

        /// <summary>
        /// Reports little-endian because SerializeECGData writes the low two bytes of each sample
        /// in little-endian order.
        /// </summary>
        override public bool BigEndian  // make ECG data full blown little endian, although it's stored big in proprietary file.
        {
            get
            {
                return false;
            }
        }

        override protected long SerializeECGData(IErXmlFileSet fileset, string file_extension, out string file_name)
        {
            int n_samples = 0;

            ///----- create name for the ecg data file
            file_name = string.Format("{0}-{1}-{2}-{3}.{4}", mChannelID, mSegmentID, mLeadID, mStartTime, file_extension);

            //////// read ecg samples and put into a local byte array
            int[] data = new int[mNSamples];
            // Reads from sample 0, so the whole segment is written.
            n_samples = GetData(0, ref data);

            long bytes_written = 0;

            // With no samples read, no file is created and 0 is returned.
            if (n_samples > 0)
            {
                int data_length = n_samples * 2;
                byte[] bytes = new byte[data_length];

                // write two bytes low-endian
                int j = 0;
                for (int i = 0; i < n_samples; i++)
                {
                    // Only the low two bytes of each int are kept, so values outside the 16-bit
                    // range are truncated.
                    byte[] byte_array = BitConverter.GetBytes(data[i]);
					bytes[j] = byte_array[0];
					j++;
                    bytes[j] = byte_array[1];
                    j++;
                }

                ///  Write the encoded ecg_data_segment data bytes to the actual ecg binary file
                using (System.IO.Stream dataStream = fileset.CreateFile(file_name))
                {
                    dataStream.Write(bytes, 0, data_length);
                }

                bytes_written += data_length;
            }

            return bytes_written;
        }

        override public long SerializeECGData(IErXmlFileSet fileset, out string file_name)
        {
            return SerializeECGData(fileset, "pads", out file_name);
        }

    }

}
