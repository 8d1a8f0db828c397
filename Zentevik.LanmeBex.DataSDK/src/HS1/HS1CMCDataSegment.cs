/*
 * Describes the 50 Hz CMC channel of an HS1 case as an ECG data segment read from the case's d30
 * sub-stream, and supplies the rendering hints that size its plot. The constructor fixes the
 * sample format and scale, then reads start time and sample count from the data file header.
 * Header reading is a virtual step, so the Cod subclass can swap in its own parser. Clones keep
 * the source's file name and so read the same sub-stream.
 */
using System;
using System.IO;

using Zentevik.LanmeBex.DataSDK.Impl;
using Zentevik.LanmeBex.DataSDK.Common;
using Zentevik.LanmeBex.DataSDK.ErXml;

namespace Zentevik.LanmeBex.DataSDK.HS1
{
	internal class HS1CMCDataSegment : ECGDataSegment, IRenderingHints
	{
        private string mFilename;

        public HS1CMCDataSegment(HS1IncidentCase incident_case, int seg_id) : this(incident_case, seg_id, incident_case.GetDataFilename("d30")) { }

        protected HS1CMCDataSegment(IncidentCase incident_case, int seg_id, string data_file_name) : base(incident_case) {
			mBigEndian = true;
			mFilename = data_file_name;
			mFileOffset = CodLeadDataFile.DATA_OFFSET; 
			mSampleRate = 50; 
            mLeadID = ECGLeadLUT.Lookup("cmc"); 
            mChannelID = 2;
			mSegmentID = seg_id; 
			mBitsPerSample = 16;
			mLSBUnit = 0.00025m;
			mUnit = MeasurementUnit.microAmp;
            mScaleMax = 0.05m;
            mScaleMin = -0.05m;

            // GetSegmentTiming is virtual, so a subclass override runs here, before that
            // subclass's own constructor body has executed.
            GetSegmentTiming();
		}

        public HS1CMCDataSegment(HS1CMCDataSegment another) : base(another) {
			mFilename = another.mFilename;
		}

        public override bool IsProprietary {
            get {
                return true;
            }
        }

        protected virtual void GetSegmentTiming() {
            // DataStream opens a fresh sub-stream on each access; the using block closes it once
            // the header's start time and sample count are read.
            using (Stream stream = this.DataStream) {
                CMCDataFile f = new CMCDataFile(stream);
                mStartTime = f.StartTime;
                mNSamples = f.DataLength;
            }
        }

        protected override Stream DataStream {
            get {
                return mCase.SubDataStream(mFilename);
            }
		}

        public override ECGDataSegment IntelligentClone() {
            return new HS1CMCDataSegment(this);

        }

        #region IRenderingHints implementation

        public int Ymax_mm {
            get {
                // Rounded outward so the ruler covers the full scale; with 0.1 over 40 mm this is
                // 0.05 / 0.0025 = 20 mm, exact in decimal.
                return (int) Math.Ceiling(ScaleMax / ((mScaleMax - mScaleMin)/Yheight_mm));
            }
        }

        public int Ymin_mm {
            get {
                // Rounded outward like Ymax_mm: floor(-0.05 / 0.0025) gives -20 mm.
                return (int) Math.Floor(ScaleMin / ((mScaleMax - mScaleMin)/Yheight_mm));
            }
        }

        public float Yunit_per_mm {
            get {
                // Computed in decimal and only then cast to float: 0.1 microamp over 40 mm is
                // 0.0025 per mm.
                return (float) ((mScaleMax - mScaleMin)/Yheight_mm);
            }
        }

        /// <summary>
        /// return 40 ms / mm
        /// </summary>
        public float Xmsec_per_mm {
            get {
                return 40;
            }
        }

        /// <summary>
        /// Height of the graph area: 40 mm
        /// </summary>
        public int Yheight_mm {
            get {
                return 40;
            }
        }

        /// <summary>
        /// Used to set the ruler on the Y-axis
        /// </summary>
        public float Ymax {
            get {
                return (float) ScaleMax;
            }
        }

        public float Ymin {
            get {
                return (float) ScaleMin;
            }
        }

        public string Yunit {
            get {
                return Unit.ToString();
            }
        }
        #endregion
    }
}
