/*
 * Decodes small FR2 event streams built by FR2Recording and checks the event types, their
 * millisecond times on one shared timeline, and the shock impedance and energy for adult and
 * pediatric pads.
 */
using System;
using System.Linq;
using Xunit;
using Zentevik.LanmeBex.DataSDK.FR2;
using static Zentevik.LanmeBex.DataSDK.Tests.FR2.FR2Recording;

namespace Zentevik.LanmeBex.DataSDK.Tests.FR2
{
	public class FR2EventTests
	{
		[Fact]
		public void EventsOfBothUsesLieOnTheTimelineOfTheFirstUse()
		{
			MonitorEventCollection evs = Decode(false,
				Record(FR2Event.StartAudio, 1),           // waits for the use record that follows
				NewUse(40, 100, PowerOn),                 // adjustment 3300 + 5 * (100 - 40) = 3600
				Record(FR2Event.StartECG, 20),
				Record(FR2Event.PowerOff, 70000),         // beyond 16 bits of EDBT
				Record(FR2Event.StartAudio, 1),
				ContinuedUse(20, 10, PowerOn.AddMinutes(10), 5),  // adjustment 600000 + 3350 - 100
				Record(FR2Event.StartECG, 40),
				Record(FR2Event.EndOfEvents, 0),
				Record(FR2Event.PowerOff, 1));

			Assert.Equal(new[] { MonitorEventType.powerCycleUse, MonitorEventType.startofAudio, MonitorEventType.startofECG,
					MonitorEventType.powerCycleOff, MonitorEventType.continuedUse, MonitorEventType.startofAudio, MonitorEventType.startofECG },
				evs.Select(e => e.TypeOfEvent).ToArray());
			// Each time is the use's adjustment plus 5 ms per EDBT unit: 3600 + 5 * 70000 =
			// 353600, and 603250 + 5 * 40 = 603450. The EndOfEvents record and the PowerOff after
			// it add no event.
			Assert.Equal(new[] { 0, 3605, 3700, 353600, 600000, 603255, 603450 }, evs.Select(e => e.Milliseconds).ToArray());
			Assert.Equal(PowerOn.AddMilliseconds(603450), evs[6].Timestamp);
			// Sector 5 of the continued use gives an ECG file offset of 5 * 512 bytes.
			Assert.Equal(5 * 512, ((FR2PowerCycleEvent)evs[4]).EcgFileOffset);
		}

		[Theory]
		[InlineData(false, 5220, 50, 150)]
		[InlineData(false, 6071, 60, 152)]
		[InlineData(false, 9474, 100, 157)]
		[InlineData(false, 0, 0, 0)]
		[InlineData(true, 6071, 43, 48)]
		[InlineData(true, 9474, 193, 52)]
		[InlineData(true, 3518, 0, 0)]
		public void ShockImpedanceAndEnergyFollowThePads(bool pediatric, int v, int ohms, int joules)
		{
			MonitorEventCollection evs = Decode(pediatric, NewUse(0, 0, PowerOn), Shock(10, v), Shock(20, v));

			IShockEvent shock = (IShockEvent)evs[2];
			// evs[0] is the use record, so evs[2] is the second shock and carries index 2.
			Assert.Equal(2, shock.ShockIndex);
			Assert.Equal(ohms, shock.Impedance.DecimalValue);
			Assert.Equal(joules, shock.Energy.DecimalValue);
		}
	}
}
