/*
 * Holds millisecond time spans whose begin is never after their end, plus comparers that order
 * spans by begin or end and order trending items by time. Static helpers test whether two spans
 * overlap and compute the parts of one span that a set of spans does not cover.
 */
using System;

using System.Collections.Generic;

namespace Zentevik.LanmeBex.DataSDK
{
	public class TimeRange
	{
		private int mBeginMsec, mEndMsec;

		public TimeRange(int begin_msec, int end_msec)
		{
			SetRange(begin_msec, end_msec);
		}

		public TimeRange(IMonitorEvent evt, int msec_bracket) : this(evt, msec_bracket, msec_bracket)
		{
		}

		public TimeRange(IMonitorEvent evt, int msec_before, int msec_after)
		{
			SetRange(evt.Milliseconds - msec_before, evt.Milliseconds + msec_after);
		}

		public int BeginMsec
		{
			get { return mBeginMsec; }
		}

		public int EndMsec
		{
			get { return mEndMsec; }
		}

		/// <summary>
		/// Swapping keeps begin no greater than end, so TimeRange(50, 20) stores 20 to 50.
		/// </summary>
		private void SetRange(int t1, int t2)
		{
			if (t1 < t2)
			{
				mBeginMsec = t1;
				mEndMsec = t2;
			}
			else
			{
				mBeginMsec = t2;
				mEndMsec = t1;
			}
		}

		public static TimeRangeCollection NonOverlappingComplement(TimeRange original_range, TimeRangeCollection to_remove)
		{
			TimeRangeCollection retval = new TimeRangeCollection();

			if (original_range == null)
				return retval;

			// Sorting by begin lets one left-to-right sweep track t, the end of the stretch
			// covered so far.
			TimeRangeCollection ranges = new TimeRangeCollection(to_remove);
			ranges.Sort(new TimeRangeBeginTimeComparer());

			// Example: original 0-100, remove 20-30, 25-50 and 80-120. t starts at 0, emits 0-20
			// and moves to 30, then moves to 50, then emits 50-80 and moves to 120, so the result
			// is 0-20 and 50-80.
			int t = original_range.BeginMsec;
			for (int i = 0; i < ranges.Count && t < original_range.EndMsec; ++i)
			{
				if (t < ranges[i].BeginMsec)
					retval.Add(new TimeRange(t, Math.Min(ranges[i].BeginMsec, original_range.EndMsec)));

				if (ranges[i].EndMsec > t)
					t = ranges[i].EndMsec;
			}

			if (t < original_range.EndMsec)
				retval.Add(new TimeRange(t, original_range.EndMsec));

			return retval;
		}

		/// <summary>
		/// Ends are exclusive here, so 0-10 and 10-20 do not overlap.
		/// </summary>
		public static bool AreOverlap(TimeRange r1, TimeRange r2)
		{
			return r1.BeginMsec < r2.EndMsec && r2.BeginMsec < r1.EndMsec;
		}
	}

	public class TimeRangeBeginTimeComparer : System.Collections.Generic.IComparer<TimeRange>
	{
		/// <summary>
		/// The result is negative, zero or positive as lhs begins before, with or after rhs.
		/// </summary>
		public int Compare(TimeRange lhs, TimeRange rhs)
		{
			return lhs.BeginMsec - rhs.BeginMsec;
		}
	}

	public class TimeRangeEndTimeComparer : System.Collections.Generic.IComparer<TimeRange>
	{
		public int Compare(TimeRange lhs, TimeRange rhs)
		{
			return lhs.EndMsec - rhs.EndMsec;
		}
	}


	public sealed class TrendingTimeComparer<T> : System.Collections.Generic.IComparer<T>
	where T : ITrending
    {
		private bool mReverse;

		public TrendingTimeComparer()
		{
			mReverse = false;
		}

		public TrendingTimeComparer(bool reverse)
		{
			mReverse = reverse;
		}

		public int Compare(T lhs, T rhs)
		{
			if (mReverse)
			{
				return rhs.Milliseconds - lhs.Milliseconds;
			}
			else
				return lhs.Milliseconds - rhs.Milliseconds;
		}
	}
}
