using System;

namespace Zentevik.LanmeBex.DataSDK.Impl
{
	/// <summary>
	/// One vital sign reading of a trend, taken at Milliseconds from the epoch of its case.
	/// </summary>
	public class VitalTrending : ITrending, ITrending_Internal
	{
		public VitalTrending(int msec, Measurement v) : this(msec, v, 1)
		{
		}

		/// <summary>
		/// n_samples: how many device samples the reading stands for.
		/// </summary>
		public VitalTrending(int msec, Measurement v, int n_samples)
		{
			Milliseconds = msec;
			Value = v;
			NSamples = n_samples;
		}

		public int Milliseconds { get; }
		public IMeasurement Value { get; }
		public int NSamples { get; }

		#region ITrending_Internal
		public DateTime Epoch { get; set; }
		public string TrendingSource { get; set; }
		#endregion
	}
}
