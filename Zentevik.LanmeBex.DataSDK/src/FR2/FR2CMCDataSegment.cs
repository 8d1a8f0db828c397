using System;
using System.IO;
using Zentevik.LanmeBex.DataSDK.Impl;


namespace Zentevik.LanmeBex.DataSDK.FR2
{
	/// <summary>
	/// ECG Data Segment to support FR2 CMC phyisioarchive data files, 
    /// since these are not of standard ECG format
	/// </summary>
	internal class FR2CMCDataSegment
		: ECGDataSegment
        ,IRenderingHints
	{
        /// <summary>
        /// Raw file member holding this channel's samples.
        /// </summary>
        public readonly string CMCFilenameExtension = ".d19";

        /// <summary>
        /// Samples per second; at 50 Hz one sample spans 20 ms.
        /// </summary>
        public const int SamplingRate = 50;

        private string mFilename;

        /// <summary>
        /// ECG data segment  of this type are created at the time the case is loaded.
        /// </summary>
        /// <param name="incident_case">reference to its owning incident case</param>
        /// <param name="segment_id">Index/id of this segment(unique within its case)</param>
        /// <param name="start_msec">time (in millisecs) from the beginning of the case.</param>
        /// <param name="n_samples">number of samples</param>
        /// <param name="file_offset">offset from the begining of physioarchive file</param>
        public FR2CMCDataSegment(FR2IncidentCase incident_case, int segment_id, int start_msec, int n_samples, int file_offset)
            : base(incident_case)
		{
            // Samples are stored big-endian, 16 bits each, starting at file_offset bytes into the
            // member.
            mBigEndian = true;
            mFileOffset = file_offset;
            mStartTime = start_msec;
            mSampleRate = SamplingRate;
            mNSamples = n_samples;
            mBitsPerSample = 16;
            mLeadID = ECGLeadLUT.Lookup("cmc");

            // One raw count is 0.00025 of the unit, so the full scale of ±0.05 spans 400 counts.
            mLSBUnit = 0.00025m;										
            mUnit = MeasurementUnit.microAmp;
            mScaleMax = 0.05m;
            mScaleMin = -0.05m;

			mChannelID = 1; 
            mSegmentID = segment_id;

            //// Locate the actual physio file
            string[] matches = incident_case.GetMembersOfExtension(CMCFilenameExtension);
            // Only the first member with the extension is used, matching Load, which imports at
            // most one per extension.
            if ((matches != null) && (matches.GetLength(0) > 0))
            {
                mFilename = matches[0];
            }
            else
            {
                throw new FileNotFoundException(string.Format("FR2 cmc file {0} not found in case {1}", CMCFilenameExtension, incident_case.IncidentCaseId));
            }
		}

        /// <summary>
        /// Copy constructor 
        /// </summary>
        /// <param name="another"></param>
        protected FR2CMCDataSegment(FR2CMCDataSegment another)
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
                // With a 0.1 span over 40 mm, each mm is 0.0025 units, so ±0.05 maps to +20 and
                // -20 mm; decimal keeps the quotient exact.
                return (int)Math.Ceiling(ScaleMax / ((mScaleMax - mScaleMin) / Yheight_mm));
            }
        }

        public int Ymin_mm
        {
            get
            {
                return (int)Math.Floor(ScaleMin / ((mScaleMax - mScaleMin) / Yheight_mm));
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
                // 25 mm per second gives 40 ms per mm.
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
            return new FR2CMCDataSegment(this);
        }

        /// <summary>
        /// Write the samples of this segment into a file of the given file set.
        /// </summary>
        /// <param name="fileset">file set receiving the data file</param>
        /// <param name="file_name">name of the written data file</param>
        /// <returns>number of bytes for ECG samples written</returns>
        override public long SerializeECGData(ErXml.IErXmlFileSet fileset, out string file_name)
        {
            // "cmc" becomes the extension of the written data file.
            return SerializeECGData(fileset, "cmc", out file_name);
        }


    }

}
