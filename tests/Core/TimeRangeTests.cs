/*
 * Tests of TimeRange.NonOverlappingComplement, which cuts a collection of ranges out of one range
 * and returns the pieces left, ordered by time.
 */
using Xunit;

namespace Zentevik.LanmeBex.DataSDK.Tests.Core
{
	public class TimeRangeTests
	{
		[Fact]
		public void NonOverlappingComplementRemovesOverlappingRangesInTimeOrder()
		{
			// 20–30 and 25–50 overlap and together remove 20–50; with 60–70 that leaves 0–20,
			// 50–60 and 70–100.
			var remove = new TimeRangeCollection { new TimeRange(60, 70), new TimeRange(25, 50), new TimeRange(20, 30) };

			TimeRangeCollection left = TimeRange.NonOverlappingComplement(new TimeRange(0, 100), remove);

			Assert.Equal(3, left.Count);
			Assert.Equal(new[] { 0, 20, 50, 60, 70, 100 },
				new[] { left[0].BeginMsec, left[0].EndMsec, left[1].BeginMsec, left[1].EndMsec, left[2].BeginMsec, left[2].EndMsec });
			// The removal collection keeps its given order.
			Assert.Equal(60, remove[0].BeginMsec);
		}

		[Fact]
		public void NonOverlappingComplementOfNothingRemovedIsTheWholeRange()
		{
			// A range given end first, 100 to 0, comes back as 0 to 100.
			TimeRangeCollection left = TimeRange.NonOverlappingComplement(new TimeRange(100, 0), new TimeRangeCollection());

			Assert.Single(left);
			Assert.Equal(0, left[0].BeginMsec);
			Assert.Equal(100, left[0].EndMsec);

			// A removal after the range leaves the range as it is.
			left = TimeRange.NonOverlappingComplement(new TimeRange(0, 100), new TimeRangeCollection { new TimeRange(150, 200) });
			Assert.Equal(100, Assert.Single(left).EndMsec);
		}
	}
}
