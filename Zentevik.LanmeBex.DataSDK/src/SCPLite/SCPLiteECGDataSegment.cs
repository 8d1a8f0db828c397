using System.IO;
using Zentevik.LanmeBex.DataSDK.Impl;

namespace Zentevik.LanmeBex.DataSDK.SCPLite
{
	/// <summary>
	/// One segment of an SCPLite ECG rhythm data file: 16-bit big-endian samples at 200 per second,
	/// 0.0025 mV each, after the file's section header.
	/// </summary>
	internal class SCPLiteECGDataSegment : ECGDataSegment
	{
		private string mFilename;

		/// <param name="byte_offset">position of the first sample after the section header</param>
		public SCPLiteECGDataSegment(IncidentCase incident_case, string file_name, int segment_id,
			int start_msec, int lead_id, int byte_offset, int n_samples)
			: base(incident_case)
		{
			mFilename = file_name;
			mSegmentID = segment_id;
			mStartTime = start_msec;
			mLeadID = lead_id;
			mChannelID = 0;
			mFileOffset = SCPLiteSectionHeader.Size + byte_offset;
			mNSamples = n_samples;
			mBigEndian = true;
			mBitsPerSample = 16;
			mSampleRate = 200;
			mLSBUnit = 0.0025m;
			mUnit = MeasurementUnit.mV;
			mScaleMax = 2.0m;
			mScaleMin = -2.0m;
		}

		protected override Stream DataStream
		{
			get { return mCase.SubDataStream(mFilename); }
		}
	}
}
