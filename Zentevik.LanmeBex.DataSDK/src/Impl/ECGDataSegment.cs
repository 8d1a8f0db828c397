using System;
using System.IO;
using Zentevik.LanmeBex.DataSDK.Common;
using Zentevik.LanmeBex.DataSDK.ErXml;

namespace Zentevik.LanmeBex.DataSDK.Impl
{
	/// <summary>
	/// Base of the device wave segments: mNSamples signed samples of mBitsPerSample bits, stored in
	/// DataStream from mFileOffset on, most significant byte first when mBigEndian is set.
	/// </summary>
	public abstract class ECGDataSegment : IECGDataSegment, IECGDataSegment_Internal
	{
		protected IncidentCase mCase;
		protected bool mBigEndian;
		protected int mFileOffset;
		protected int mStartTime;
		protected int mSampleRate;
		protected int mNSamples;
		protected int mBitsPerSample;
		protected int mLeadID;
		protected int mChannelID;
		protected int mSegmentID;
		protected decimal mLSBUnit;
		protected MeasurementUnit mUnit;
		protected decimal mScaleMax;
		protected decimal mScaleMin;
		private FeatureLine[] mFeatureLines;

		protected ECGDataSegment(IncidentCase incident_case)
		{
			mCase = incident_case;
		}

		/// <summary>
		/// Copy constructor: the copy reads the same data of the same case.
		/// </summary>
		protected ECGDataSegment(ECGDataSegment another)
		{
			mCase = another.mCase;
			mBigEndian = another.mBigEndian;
			mFileOffset = another.mFileOffset;
			mStartTime = another.mStartTime;
			mSampleRate = another.mSampleRate;
			mNSamples = another.mNSamples;
			mBitsPerSample = another.mBitsPerSample;
			mLeadID = another.mLeadID;
			mChannelID = another.mChannelID;
			mSegmentID = another.mSegmentID;
			mLSBUnit = another.mLSBUnit;
			mUnit = another.mUnit;
			mScaleMax = another.mScaleMax;
			mScaleMin = another.mScaleMin;
			mFeatureLines = another.mFeatureLines;
		}

		#region IECGDataSegment
		public int ChannelID { get { return mChannelID; } }
		public int LeadID { get { return mLeadID; } }

		/// <summary>
		/// Time of the first sample in ms from the start of the case.
		/// </summary>
		public int StartTime { get { return mStartTime; } }

		/// <summary>
		/// Time just past the last sample in ms from the start of the case.
		/// </summary>
		public int EndTime { get { return mStartTime + MSecDelta(mNSamples); } }

		public int SampleRate { get { return mSampleRate; } }
		public decimal LSBUnit { get { return mLSBUnit; } }

		/// <summary>
		/// Reads up to count samples from sample offset into a new array; returns how many were read.
		/// </summary>
		public int GetData(int offset, int count, out int[] data)
		{
			data = new int[Math.Max(count, 0)];
			return GetData(offset, count, ref data, 0);
		}
		#endregion

		public decimal ScaleMax { get { return mScaleMax; } }
		public decimal ScaleMin { get { return mScaleMin; } }
		public MeasurementUnit Unit { get { return mUnit; } }

		#region IECGDataSegment_Internal
		public virtual bool IsProprietary { get { return false; } }

		/// <summary>
		/// The byte order of the samples as they are written out; the stored order is mBigEndian.
		/// </summary>
		public virtual bool BigEndian { get { return mBigEndian; } }

		public FeatureLine[] FeatureLines
		{
			get { return mFeatureLines; }
			set { mFeatureLines = value; }
		}
		#endregion

		/// <summary>
		/// A fresh stream over the member that holds the samples, or null when there is none.
		/// </summary>
		protected virtual Stream DataStream { get { return null; } }

		/// <summary>
		/// A copy of the segment of the same concrete class.
		/// </summary>
		public virtual ECGDataSegment IntelligentClone()
		{
			return (ECGDataSegment)MemberwiseClone();
		}

		/// <summary>
		/// Reads up to count samples from sample offset into data at out_offset; returns how many
		/// were read.
		/// </summary>
		public virtual int GetData(int offset, int count, ref int[] data, int out_offset)
		{
			CheckGetDataArguments(offset, ref count, data, out_offset);
			return loadData(offset, data, out_offset, count);
		}

		/// <summary>
		/// Fills data with the samples from sample offset on.
		/// </summary>
		public int GetData(int offset, ref int[] data)
		{
			return GetData(offset, data.Length, ref data, 0);
		}

		/// <summary>
		/// Writes the samples into the file set as a ".dat" file; see the overload.
		/// </summary>
		public virtual long SerializeECGData(IErXmlFileSet fileset, out string file_name)
		{
			return SerializeECGData(fileset, "dat", out file_name);
		}

		/// <summary>
		/// Writes the samples as 16-bit values in the order BigEndian gives to a file named
		/// channel-segment-lead-start.file_extension; a segment without samples writes no file.
		/// Returns the bytes written.
		/// </summary>
		protected virtual long SerializeECGData(IErXmlFileSet fileset, string file_extension, out string file_name)
		{
			file_name = string.Format("{0}-{1}-{2}-{3}.{4}", mChannelID, mSegmentID, mLeadID, mStartTime, file_extension);
			int[] data;
			int n_samples = GetData(0, mNSamples, out data);
			if (n_samples <= 0)
			{
				return 0;
			}
			bool big_endian = BigEndian;
			byte[] bytes = new byte[2 * n_samples];
			for (int i = 0; i < n_samples; i++)
			{
				byte hi = (byte)(data[i] >> 8);
				byte lo = (byte)data[i];
				bytes[2 * i] = big_endian ? hi : lo;
				bytes[2 * i + 1] = big_endian ? lo : hi;
			}
			using (Stream s = fileset.CreateFile(file_name))
			{
				s.Write(bytes, 0, bytes.Length);
			}
			return bytes.Length;
		}

		/// <summary>
		/// Refuses a negative offset or count, a missing buffer or one too small for count samples
		/// at out_offset, then cuts count to the samples the segment holds from offset on.
		/// </summary>
		protected void CheckGetDataArguments(int offset, ref int count, int[] data, int out_offset)
		{
			if (offset < 0)
			{
				throw new ArgumentOutOfRangeException("offset", offset, "negative sample offset");
			}
			if (count < 0)
			{
				throw new ArgumentOutOfRangeException("count", count, "negative sample count");
			}
			if (data == null)
			{
				throw new ArgumentNullException("data");
			}
			if (out_offset < 0 || out_offset + count > data.Length)
			{
				throw new ArgumentException(string.Format("{0} samples do not fit at {1} in a buffer of {2}", count, out_offset, data.Length), "data");
			}
			count = Math.Max(0, Math.Min(count, mNSamples - offset));
		}

		/// <summary>
		/// Decodes count samples from sample offset of DataStream into data at out_offset; returns
		/// how many the stream held.
		/// </summary>
		protected int loadData(int offset, int[] data, int out_offset, int count)
		{
			int bytes_per_sample = mBitsPerSample / 8;
			using (Stream s = DataStream)
			{
				if (s == null || count <= 0)
				{
					return 0;
				}
				IoUtil.Seek(s, mFileOffset + offset * bytes_per_sample);
				byte[] buf = new byte[count * bytes_per_sample];
				int n = IoUtil.Read(s, buf) / bytes_per_sample;
				for (int i = 0; i < n; i++)
				{
					int v = 0;
					for (int b = 0; b < bytes_per_sample; b++)
					{
						int k = mBigEndian ? b : bytes_per_sample - 1 - b;
						v = (v << 8) | buf[i * bytes_per_sample + k];
					}
					// Shifting the top byte to bit 31 and back carries its sign.
					int shift = 32 - mBitsPerSample;
					data[out_offset + i] = (v << shift) >> shift;
				}
				return n;
			}
		}

		/// <summary>
		/// The number of samples in msec at sample_rate Hz, cut toward zero.
		/// </summary>
		public static int SampleDelta(int msec, int sample_rate)
		{
			return (int)((long)msec * sample_rate / 1000);
		}

		/// <summary>
		/// The ms that n_samples take at sample_rate Hz, cut toward zero.
		/// </summary>
		public static int MSecDelta(int n_samples, int sample_rate)
		{
			return (int)((long)n_samples * 1000 / sample_rate);
		}

		protected int SampleDelta(int msec)
		{
			return SampleDelta(msec, mSampleRate);
		}

		protected int MSecDelta(int n_samples)
		{
			return MSecDelta(n_samples, mSampleRate);
		}
	}
}
