/*
 * A List of TimeRange; the copy constructor takes over another's items in order.
 */
using System.Collections.Generic;

namespace Zentevik.LanmeBex.DataSDK
{
	public class TimeRangeCollection : List<TimeRange>
	{
		public TimeRangeCollection()
		{
		}

		public TimeRangeCollection(TimeRangeCollection other) : base(other)
		{
		}
	}
}
