using System;

namespace Zentevik.LanmeBex.DataSDK.Impl
{
	/// <summary>
	/// The display filter of the 200 Hz pad ECG: a centred [1 2 2 2 1]/8 smoothing (zeros at 50 and
	/// 100 Hz) minus the mean of the surrounding second (baseline wander). Each output sample needs
	/// MARGIN raw samples on either side; at the ends of a segment the end sample is repeated.
	/// </summary>
	internal static class ECG200Filter
	{
		private const int BASELINE_HALF = 100;
		private const int SMOOTH_HALF = 2;
		private static readonly int[] sSmooth = { 1, 2, 2, 2, 1 };
		private const int MARGIN = BASELINE_HALF;

		/// <summary>
		/// For count filtered samples from offset of a segment of n_samples: the raw range to read
		/// (fetch_offset, fetch_count) and where the wanted samples lie in it (filter_offset,
		/// filter_count).
		/// </summary>
		public static void GetDataBracket(int n_samples, int offset, int count, out int fetch_offset, out int fetch_count, out int filter_offset, out int filter_count)
		{
			count = Math.Max(0, Math.Min(count, n_samples - offset));
			fetch_offset = Math.Max(0, offset - MARGIN);
			fetch_count = Math.Min(n_samples, offset + count + MARGIN) - fetch_offset;
			filter_offset = offset - fetch_offset;
			filter_count = count;
		}

		/// <summary>
		/// Filters unfiltered[filter_offset .. filter_offset+filter_count) (of which n_samples were
		/// read) into data at out_offset; returns the number of samples written.
		/// </summary>
		public static int Apply(int[] unfiltered, int n_samples, int filter_offset, int filter_count, int[] data, int out_offset)
		{
			int n = Math.Max(0, Math.Min(filter_count, n_samples - filter_offset));
			for (int i = 0; i < n; i++)
			{
				int c = filter_offset + i;
				long smooth = 0;
				for (int k = -SMOOTH_HALF; k <= SMOOTH_HALF; k++)
				{
					smooth += sSmooth[k + SMOOTH_HALF] * At(unfiltered, n_samples, c + k);
				}
				long baseline = 0;
				for (int k = -BASELINE_HALF; k <= BASELINE_HALF; k++)
				{
					baseline += At(unfiltered, n_samples, c + k);
				}
				double v = smooth / 8.0 - baseline / (2.0 * BASELINE_HALF + 1);
				data[out_offset + i] = (int)Math.Round(v);
			}
			return n;
		}

		private static int At(int[] samples, int n_samples, int i)
		{
			return samples[Math.Max(0, Math.Min(i, n_samples - 1))];
		}
	}
}
