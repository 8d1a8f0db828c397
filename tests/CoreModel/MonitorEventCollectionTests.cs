/*
 * xUnit tests of MonitorEventCollection: sorting by time, the typed views obtained by casting,
 * FirstAfter, Select and LastBefore. Case builds a fresh unsorted list for each test, and At gives
 * each event its time in milliseconds on a fixed date.
 */
using System;
using System.Linq;
using Xunit;
using Zentevik.LanmeBex.DataSDK.Impl;

namespace Zentevik.LanmeBex.DataSDK.Tests.CoreModel
{
	public class MonitorEventCollectionTests
	{
		private static MonitorEvent At(MonitorEvent ev, int msec)
		{
			ev.SetEventData(new DateTime(2024, 1, 1), msec);
			return ev;
		}

		private static MonitorEventCollection Case()
		{
			// Out of time order, as a device file may hold them; the mark shares 5000 ms with the first segment start.
			return new MonitorEventCollection
			{
				At(new StartOfSegmentEvent(SegmentDataType.ECGData, 1, 0), 5000),
				At(new MonitorEvent(MonitorEventType.hrLowAlarm), 5000),
				At(new ShockEvent(MonitorEventType.Shock, 1), 5060),
				At(new PowerCycleEvent(MonitorEventType.powerCycleOn), 0),
				At(new StartOfSegmentEvent(SegmentDataType.ECGData, 1, 900), 8000),
				At(new ShockEvent(MonitorEventType.Shock, 2), 9000),
				At(new PowerCycleEvent(MonitorEventType.powerCycleOff), 12000),
			};
		}

		[Fact]
		public void SortedViewsFindTheNextShockAndFollowRemovals()
		{
			MonitorEventCollection evs = Case();
			IMonitorEvent mark = evs[1];

			// Sort keeps the list order of equal times: the segment start at 5000 stays ahead of
			// the mark.
			evs.Sort();

			Assert.Equal(new[] { 0, 5000, 5000, 5060, 8000, 9000, 12000 }, evs.Select(ev => ev.Milliseconds).ToArray());
			Assert.Same(mark, evs[2]);

			// The cast collections are views on evs, so a removal through evs shows in sos.
			StartOfSegmentEventCollection sos = (StartOfSegmentEventCollection)evs;
			ShockEventCollection shocks = (ShockEventCollection)evs;
			Assert.Equal(2, sos.Count);
			// The first shock after the first segment start at 5000 is the one at 5060.
			int found = shocks.FirstAfter(sos[0].Milliseconds);
			Assert.Equal(5060, shocks[found].Milliseconds);
			Assert.Equal(-1, shocks.FirstAfter(9000));

			evs.Remove(sos[0]);
			Assert.Equal(1, sos.Count);
			Assert.Equal(8000, sos[0].Milliseconds);

			PowerCycleEventCollection cycles = (PowerCycleEventCollection)evs;
			// Count() here is the LINQ count over the view.
			Assert.Equal(2, cycles.Count());
			// An event at the very time asked for is not after it.
			Assert.Equal(MonitorEventType.powerCycleOff, cycles[cycles.FirstAfter(0)].TypeOfEvent);
		}

		[Fact]
		public void SelectKeepsOrderAndLastBeforeTakesTheLaterOfEqualTimes()
		{
			MonitorEventCollection evs = Case();

			// Select keeps the list's order of the chosen types.
			MonitorEventCollection shocks = evs.Select(new[] { MonitorEventType.Shock, MonitorEventType.powerCycleOff });
			Assert.Equal(new[] { 5060, 9000, 12000 }, shocks.Select(ev => ev.Milliseconds).ToArray());
			Assert.Equal(2, evs.Select(ev => ev is IStartOfSegmentEvent).Count);

			// Here the list is unsorted; of the two events at 5000, LastBefore picks index 1, the
			// later in list order, and nothing lies before 0.
			Assert.Equal(1, evs.LastBefore(5060));
			Assert.Equal(5, evs.LastBefore(12000));
			Assert.Equal(-1, evs.LastBefore(0));
		}
	}
}
