/*
 * Exposes the raw 200 Hz pads ECG from a case's d06 sub-stream; GetData returns running sums of
 * the stored values rather than the values themselves. The constructor fixes format and scale,
 * then reads start time and sample count through the virtual GetSegmentTiming, which the Cod
 * subclass replaces. Rendering hints size a ±2 plot over 40 mm. Serialization writes the
 * reconstructed samples as 16-bit values.
 */
using System;
using System.IO;

using Zentevik.LanmeBex.DataSDK.Impl;
using Zentevik.LanmeBex.DataSDK.Common;
using Zentevik.LanmeBex.DataSDK.ErXml;

namespace Zentevik.LanmeBex.DataSDK.HS1
{
	internal class HS1UnfilteredECGDataSegment : ECGDataSegment, IRenderingHints
	{
        private string mFilename;

        public HS1UnfilteredECGDataSegment(HS1IncidentCase incident_case, int seg_id) : this(incident_case, seg_id, incident_case.GetDataFilename("d06")) { }

        protected HS1UnfilteredECGDataSegment(IncidentCase incident_case, int seg_id, string data_file_name) : base(incident_case) {
			mBigEndian = true;
			mFilename = data_file_name;
			mFileOffset = CodLeadDataFile.DATA_OFFSET; 
			mSampleRate = 200; 
			mLSBUnit = 0.0025m;
			mLeadID = ECGLeadLUT.Lookup("padsUnfiltered");
			mChannelID = 3;
			mSegmentID = seg_id; 
			mBitsPerSample = 16;
            mScaleMax = 2;
			mScaleMin = -2;

			GetSegmentTiming();
		}

        /// <summary>
        /// Passing a filtered segment yields an unfiltered segment over the same file, with the
        /// unfiltered lead, channel 3 and the new segment ID.
        /// </summary>
        public HS1UnfilteredECGDataSegment(HS1UnfilteredECGDataSegment another, int new_segment_id) : this(another) {
            mLeadID = ECGLeadLUT.Lookup("padsUnfiltered");
            mChannelID = 3;
            mSegmentID = new_segment_id;
        }

        protected HS1UnfilteredECGDataSegment(HS1UnfilteredECGDataSegment another) : base(another) {
			mFilename = another.mFilename;
		}

        public override bool IsProprietary {
            get {
                return true;
            }
        }

        protected virtual void GetSegmentTiming() {
            using (Stream stream = this.DataStream) {
                ECGDataFile f = new ECGDataFile(stream);
                mStartTime = f.StartTime;
                mNSamples = f.DataLength;
            }
        }

        protected override Stream DataStream {
			get {
                return mCase.SubDataStream(mFilename);
			}
		}

        public override int GetData(int offset, int count, ref int[] data, int out_offset) {
            CheckGetDataArguments(offset, ref count, data, out_offset);
            // PreSum supplies the total of all stored values before offset, so a window starting
            // mid-segment still gets full sums; stored 5, 1, -2, 3 with offset 2 and count 2 give
            // PreSum 6 and output 4, 7.
            int pre_sum = PreSum(offset);
            int l = loadData(offset, data, out_offset, count);
            data[out_offset] += pre_sum;
            int i = 1;
            // Each output adds the previous output, with out_offset advanced as the cursor, so the
            // l loaded values end up as a running sum.
            while (i < l) {
                data[out_offset + 1] += data[out_offset];
                i++;
                out_offset++;
            }
            return l;
        }

        /// <summary>
        /// Sum up the values prior to data_offset
        /// </summary>
        /// <param name="data_start"></param>
        /// <returns>
        /// Zero if: 
        ///  -  data_start is 0
        ///  -  data_start is negative
        /// Otherwise, the sum of data preceding provided data_start.
        /// </returns>
        private int PreSum(int data_start) {
            // Non-positive starts give 0, matching a window that begins at the first sample.
            if (data_start <= 0) {
                return 0;
            }

            int sum = 0;
            // Loads every stored value from the start on each call, so memory and read cost grow
            // with offset.
            int[] scratch = new int[data_start];
            int l = loadData(0, scratch, 0, data_start);
            for (int i = 0; i < l; i++) {
                sum += scratch[i];
            }
            return sum;
        }

        public override ECGDataSegment IntelligentClone() {
            return new HS1UnfilteredECGDataSegment(this);
        }

        #region IRenderingHints implementation

        public int Ymax_mm {
            get {
                // Divides by the float step converted to double: 2 / 0.1 gives about 20.0, which
                // rounds up to 20 mm; Ymin_mm gives -20 the same way.
                return (int) Math.Ceiling((double)ScaleMax / Yunit_per_mm);
            }
        }

        public int Ymin_mm {
            get {
                return (int) Math.Floor((double)ScaleMin / Yunit_per_mm);
            }
        }

        public float Yunit_per_mm {
            get {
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
                return (float)ScaleMax;
            }
        }

        public float Ymin {
            get {
                return (float)ScaleMin;
            }
        }

        public string Yunit {
            get {
                return Unit.ToString();
            }
        }
        #endregion

        /// <summary>
        /// Unlike floating point formats, these are signed integers in little endian format.
        /// </summary>
        public override bool BigEndian {
            get {
                return false;
            }
        }

        protected override long SerializeECGData(IErXmlFileSet fileset, string file_extension, out string file_name) {
            int total_read = 0;
            // The name is built from channel, segment, lead and start time plus the extension, so
            // filtered and unfiltered files from one segment differ in channel, lead and
            // extension.
            file_name = string.Format("{0}-{1}-{2}-{3}.{4}", mChannelID, mSegmentID, mLeadID, mStartTime, file_extension);
            int[] data = new int[mNSamples];
            total_read = GetData(0, ref data);
            // Empty data creates no file and returns 0, though file_name is still set.
            if (total_read > 0) { //Only write out non-zero length files
                int bytes_to_write = total_read * 2;
                byte[] bytes = new byte[bytes_to_write];
                int j = 0;
                for (int i = 0; i < total_read; ++i) {
                    // Keeps the first two bytes BitConverter gives, which on a little-endian host
                    // are the low 16 bits, least significant first; 1000 samples make 2000 bytes.
                    byte[] int_bytes = BitConverter.GetBytes(data[i]);
                    bytes[j++] = int_bytes[0];
                    bytes[j++] = int_bytes[1];
                }
                using (Stream stream = fileset.CreateFile(file_name)) {
                    stream.Write(bytes, 0, bytes_to_write);
                }
                return bytes_to_write;
            }
            return 0;
        }

        public override long SerializeECGData(IErXmlFileSet fileset, out string file_name) {
            return SerializeECGData(fileset, "pads", out file_name);
        }
    }
}
