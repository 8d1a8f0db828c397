/*
 * Describes the impedance (Z) channel of an HS1 case as an ECG data segment. It reads 16-bit
 * samples at 100 Hz from the case's "d07" sub-file and scales them in ohms according to the
 * selected Z range. The constructor asks the file for its own start time and sample count, then
 * clips that span to the requested window, moving the file offset to the first wanted sample.
 * HS1ZDataSegmentCod reads the same file little-endian through a different header reader. The
 * IRenderingHints members derive the chart's millimetre scaling from the scale limits.
 */
namespace Zentevik.LanmeBex.DataSDK.HS1 {
    using System;
    using System.Diagnostics;
    using System.IO;
    using Zentevik.LanmeBex.DataSDK.Impl;

    /// <summary>
    /// ZDataSegment for HS1 intelligent clone and X-Y coordinate for rendering
    /// </summary>
    internal class HS1ZDataSegment : ECGDataSegment, IRenderingHints {
        private string mFilename;

        public const int SamplingRate = 100;
        /// <summary>
        /// The HS1 variant reads the case's "d07" file and stores samples big-endian.
        /// </summary>
        public HS1ZDataSegment(HS1IncidentCase incident_case, int seg_id, int start_t, int end_t, ZRangeType z_range)
            : this(incident_case, seg_id, start_t, end_t, z_range, incident_case.GetDataFilename("d07")) {
        }

        protected HS1ZDataSegment(IncidentCase incident_case, int seg_id, int start_t, int end_t, ZRangeType z_range, String data_file_name) 
            : base(incident_case) {
            this.mBigEndian = true;
            mFilename = data_file_name;
            // Both variants start from the data offset defined by CodLeadDataFile; the clipping
            // below may move it forward.
            mFileOffset = CodLeadDataFile.DATA_OFFSET;
            mSampleRate = HS1ZDataSegment.SamplingRate; // hz
            mLeadID = Zentevik.LanmeBex.DataSDK.ECGLeadLUT.Lookup("pci");
            mChannelID = 1;
            mSegmentID = seg_id;
            mBitsPerSample = 16;
            mUnit = MeasurementUnit.ohms;

            // [ohms] wolverine section 13.4 p7
            switch (z_range) {
                // In the Low range each raw unit is 0.02 ohm, so a raw value of 1000 is 20 ohms.
                case ZRangeType.Low:
                    mLSBUnit = 0.02m;
                    mScaleMax = new decimal(650);
                    mScaleMin = new decimal(-20);
                    break;

                case ZRangeType.Mid:
                    mLSBUnit = 0.1m;
                    mScaleMax = new decimal(3000);
                    mScaleMin = new decimal(-20);
                    break;

                // Any range other than Low or Mid is treated as Hi; the assert checks this only in
                // debug builds.
                default:
                    Debug.Assert(z_range == ZRangeType.Hi);
                    // One third of an ohm per raw unit, so a raw value of 3000 is 1000 ohms.
                    mLSBUnit = 0.3333333333333333333333333333m;
                    mScaleMax = new decimal(9000);
                    mScaleMin = new decimal(-20);
                    break;
            }

            int seg_time;// in ms
            int n_samples;
            // This virtual call runs the derived override before the derived constructor body
            // runs. It works because it needs only DataStream, and mFilename is already set above.
            GetSegmentTiming(out seg_time, out n_samples);
            int seg_end_t = seg_time + MSecDelta(n_samples);

            Debug.Assert(0 <= seg_time && seg_time < seg_end_t);


            if (start_t <= seg_time) {
                mStartTime = seg_time;
                // At 100 Hz one sample is 10 ms. For example, seg_time 1000, start_t 500 and end_t
                // 3000 give a start of 1000 and 200 samples, capped at n_samples; a window that
                // ends before the data starts gives an empty segment.
                int end_count = SampleDelta(end_t - mStartTime);
                mNSamples = Math.Max(0, Math.Min(end_count, n_samples));
            }
            else if (start_t >= seg_end_t) {
                // A window that starts at or after the end of the data gives an empty segment that
                // begins at start_t.
                mStartTime = start_t;
                mNSamples = 0;
            }
            else {
                mStartTime = start_t;
                // The offset skips 2 bytes per sample. At 10 ms per sample, seg_time 1000 and
                // start_t 1500 skip 50 samples, which is 100 bytes.
                mFileOffset += (2 * SampleDelta(start_t - seg_time));

                // The end is clamped to the end of the data, so the sample count cannot go past
                // the file.
                end_t = Math.Min(end_t, seg_end_t);
                mNSamples = SampleDelta(end_t - start_t);
            }


            Debug.Assert(mNSamples >= 0);
        }

        /// <summary>
        /// copy conctructor
        /// </summary>
        /// <param name="another"></param>
        public HS1ZDataSegment(HS1ZDataSegment another)
            : base(another) {
            // mFilename is private to this class, so the base copy constructor cannot copy it.
            mFilename = another.mFilename;
        }

        /// <summary>
        /// HS1 is propretary by default
        /// </summary>
        public override bool IsProprietary {
            get {
                return true;
            }
        }

        /// <summary>
        /// get start time and number of bytes for Z ECG segment
        /// </summary>
        /// <param name="start_time">OUT:start time in ms</param>
        /// <param name="n_samples">OUT:number of bytes</param>
        protected virtual void GetSegmentTiming(out int start_time, out int n_samples) {
            // The stream is disposed as soon as the header values have been read.
            using (Stream stream = DataStream) {
                ZDataFile file = new ZDataFile(stream);
                start_time = file.StartTime;
                n_samples = file.DataLength;
            }
        }

        /// <summary>
        /// the data stream
        /// </summary>
        protected override Stream DataStream {
            get {
                // Each access opens a new sub-stream from the case, and the caller must dispose
                // it.
                return mCase.SubDataStream(mFilename);
            }
        }

        public override ECGDataSegment IntelligentClone() {
            // Keeps the runtime type, so the clone reads the same file in the same way.
            return new HS1ZDataSegment(this);
        }

        #region IRenderingHints

        public int Ymax_mm {
            get {
                // In the Low range the scale spans 670 ohms over 40 mm, which is 16.75 ohms per
                // mm. 650 / 16.75 = 38.8, which rounds up to 39 mm.
                return (int)Math.Ceiling((double)this.ScaleMax / Yunit_per_mm);
            }
        }

        public int Ymin_mm {
            get {
                // In the Low range, -20 / 16.75 = -1.19, which rounds down to -2 mm.
                return (int)Math.Floor((double)this.ScaleMin / Yunit_per_mm);
            }
        }

        public float Yunit_per_mm {
            get {
                // The height is fixed at 40 mm. The Mid range, for example, spans 3020 ohms,
                // giving 75.5 ohms per mm.
                return (float)((this.mScaleMax - this.mScaleMin) / Yheight_mm);
            }
        }

        public float Xmsec_per_mm {
            get {
                // 40 ms per mm is 25 mm per second.
                return 40; //[ms/mm]
            }
        }
        public int Yheight_mm {
            get {
                return 40; //[mm]
            }
        }
        /// <summary>
        /// [ohms]
        /// </summary>
        public float Ymax {
            get {
                return (float)this.ScaleMax;
            }
        }
        /// <summary>
        /// [ohms]
        /// </summary>
        public float Ymin {
            get {
                return (float)this.ScaleMin;
            }
        }

        /// <summary>
        /// [ohms]
        /// </summary>
        public String Yunit {
            get {
                return this.Unit.ToString();
            }
        }

        #endregion IRenderingHints

    }

    /// <summary>
    /// z data segment for codevity
    /// </summary>
    internal class HS1ZDataSegmentCod : HS1ZDataSegment {
        public HS1ZDataSegmentCod(HS1IncidentCaseCod incident_case, int seg_id, int start_t, int end_t, 
                       ZRangeType z_range) : base(incident_case, seg_id, start_t, end_t, z_range, incident_case.GetDataFilename("d07")) {
            // This runs after the base constructor has already read the timing through the
            // override below.
            mBigEndian = false;
        }

        protected override void GetSegmentTiming(out int start_time, out int n_samples) {
            using (Stream stream = DataStream) {
                CodLeadDataFile file = new CodLeadDataFile(stream);

                start_time = file.StartTime;
                n_samples = file.DataLength;
            }
        }

        /// <summary>
        /// Used by IntelligentClone, so the clone keeps this variant's type.
        /// </summary>
        protected HS1ZDataSegmentCod(HS1ZDataSegmentCod another)
            : base(another) {
        }

        public override ECGDataSegment IntelligentClone() {
            return new HS1ZDataSegmentCod(this);
        }
    }
}
