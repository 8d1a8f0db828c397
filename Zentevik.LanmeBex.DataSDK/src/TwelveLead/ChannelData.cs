/*
 * Holds one ECG channel's raw samples together with its sampling rate, gain, microvolt size of one
 * count, and the time ranges where the channel was inoperative. Callers read raw or scaled slices
 * of the samples and can filter the samples in place. They can also ask whether a sample window
 * avoids every inoperative range.
 */
using System;


using Zentevik.LanmeBex.DataSDK;
using Zentevik.LanmeBex.DataSDK.Common;
using Zentevik.LanmeBex.DataSDK.Xml;

namespace Zentevik.LanmeBex.DataSDK.TwelveLead
{
	internal class ChannelData : IChannelData
	{
		private int mChannelIndex;
		private short[] mData;
		private int mSamplingRate;
		private float mGain = 1.0F;
		private float mLSBuv = 1.0F; /* unit micro-volt */
		private TimeRangeCollection mInops = new TimeRangeCollection();

		public ChannelData(int chn, short[] data, int sampling_rate, float lsb)
		{
			mChannelIndex = chn;
			// Cloning keeps later changes to the caller's array out of this channel.
			mData = (short[])data.Clone();
			mSamplingRate = sampling_rate;
			mLSBuv = lsb;
		}

		public ChannelData(ChannelData another)
		{
			mChannelIndex = another.mChannelIndex;
			mGain = another.mGain;
			mLSBuv = another.mLSBuv;
			mSamplingRate = another.mSamplingRate;

			mInops = new TimeRangeCollection(another.mInops);
			mData = (short[])another.mData.Clone();
		}
		internal void Add(TimeRange r)
		{
			mInops.Add(r);
		}

		/// <summary>
		/// Filters run in the given order and each one changes mData in place, so later reads see
		/// the filtered samples.
		/// </summary>
		internal void ApplyFilters(params IFilter[] filters)
		{
			for (int i = 0; i < filters.Length; ++i)
			{
				filters[i].Apply(mData);
			}
		}

		public int ChannelIndex
		{
			get
			{ return mChannelIndex; }
		}

		/// <summary>
		/// Example: at 500 Hz, samples 250 to 750 map to 500-1500 ms, and any overlap with an
		/// inoperative range gives false. The division truncates, and with no ranges the sampling
		/// rate is never used.
		/// </summary>
		public bool AreDataValid(int start_sample, int n_samples)
		{
			if (mInops.Count != 0)
			{
				// rough estimate the milliseconds covered by this range of
				// samples
				int begin_msec = (1000 * start_sample) / mSamplingRate;
				int end_msec = (1000 * (start_sample + n_samples)) / mSamplingRate;
				TimeRange range = new TimeRange(begin_msec, end_msec);

				for (int i = 0; i < mInops.Count; ++i)
				{
					if (TimeRange.AreOverlap(range, mInops[i]))
						return false;
				}
			}

			return true;
		}

		public short[] Data
		{
			get { return mData; }
		}

		public int NSamples
		{
			get { return mData.Length; }
		}

		public short[] GetData(int start_sample, int n_samples)
		{
			if (start_sample < 0)
				throw new IndexOutOfRangeException("start_sample");
			if (n_samples < 0)
				throw new ArgumentOutOfRangeException("n_samples");

			if (start_sample >= mData.Length)
				return new short[0];

			// Clamps the count to the samples left: with 1000 samples, start 900 and count 500
			// return 100 samples.
			n_samples = Math.Min(n_samples, mData.Length - start_sample);
			short[] retval = new short[n_samples];

			if (n_samples != 0)
				Array.Copy(mData, start_sample, retval, 0, n_samples);

			return retval;
		}

		public float Gain
		{
			get { return mGain; }
			internal set { mGain = value; }
		}

		public float[] GetScaledData(int start_sample, int n_samples)
		{
			// One count is mLSBuv microvolts, so dividing by 1000 gives millivolts; with LSB 5 and
			// gain 1, a raw 200 becomes 1.0.
			float scale = mLSBuv / 1000.0F * mGain;
			short[] src = GetData(start_sample, n_samples);
			float[] retval = new float[src.Length];
			for (int i = 0; i < src.Length; ++i)
			{
				retval[i] = scale * src[i];
			}

			return retval;
		}

		public float LSBuv
		{
			get { return mLSBuv; }
		}
	}
}
