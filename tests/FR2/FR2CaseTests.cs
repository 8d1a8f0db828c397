/*
 * Opens FR2 recordings written by FR2Recording.Write and checks several rules: how uses and
 * power-cycle events cut the ECG and audio into segments, where each use's audio starts in the
 * audio file, how the pediatric pad choice changes shock energy, and that another model is
 * refused. ECG samples are 5 ms apart and audio takes 8000 bytes per second, as the expected
 * counts show.
 */
using System.IO;
using System.Linq;
using Xunit;
using Zentevik.LanmeBex.DataSDK.FR2;
using Zentevik.LanmeBex.DataSDK.Hic;
using static Zentevik.LanmeBex.DataSDK.Tests.FR2.FR2Recording;

namespace Zentevik.LanmeBex.DataSDK.Tests.FR2
{
	public class FR2CaseTests
	{
		/// <summary>byte i of the audio file is i % 251, which tells where a segment was read.</summary>
		private static readonly byte[] Audio = Enumerable.Range(0, 30000).Select(i => (byte)(i % 251)).ToArray();

		[Fact]
		public void RecordingWithTwoUsesIsFoundImportedAndOpened()
		{
			// use 1 from 3800 to 5800 ms, use 2 from 63800 to 64800 ms with its ECG from sector 2
			string dir = Write("FR2", new byte[1024 + 400], Audio,
				NewUse(0, 0, PowerOn),
				Record(FR2Event.StartAudio, 100),
				Record(FR2Event.StartECG, 100),
				Record(FR2Event.PowerOff, 500),
				ContinuedUse(0, 0, PowerOn.AddMinutes(1), 2),
				Record(FR2Event.StartAudio, 100),
				Record(FR2Event.StartECG, 100),
				Shock(150, 9474),
				Record(FR2Event.PowerOff, 300));
			File.WriteAllBytes(Path.Combine(dir, "rec.d19"), new byte[512]);
			File.WriteAllBytes(Path.Combine(dir, "rec.d07"), new byte[512]);

			IIncidentCase c = Open(dir);

			Assert.Equal("FR2", c.DeviceInfo.Model);
			Assert.Equal(9, c.Events.Count);
			Assert.All(c.Events, e => Assert.False(string.IsNullOrEmpty(e.Caption)));
			// The first use lasts 2000 ms and the second 1000 ms, so the ECG returns 400 and 200
			// samples at 5 ms each.
			Assert.Equal(new[] { 3800, 63800 }, c.ECGDataSegments.Select(s => s.StartTime).ToArray());
			Assert.Equal(new[] { 400, 200 }, c.ECGDataSegments.Select(s => s.GetData(0, 1000, out int[] d)).ToArray());
			Assert.Equal(new[] { 5800, 64800 }, c.AudioSegments.Select(s => s.EndTime).ToArray());
			// The first use's 16000 bytes of audio are rounded up to 32 blocks of 512, so the
			// second use's audio starts at byte 16384.
			Assert.Equal(16384 % 251, c.AudioSegments[1].GetData()[0]);
			Assert.Equal(8000, c.AudioSegments[1].GetData().Length);
			// The CMC and impedance scales span the 40 mm height as -20 to 20 mm.
			FR2IncidentCase fr2 = (FR2IncidentCase)c;
			// Both scales are checked on newly built segments of the opened case.
			Assert.All(new IRenderingHints[] { new FR2CMCDataSegment(fr2, 9, 0, 1, 0), new FR2ZrealDataSegment(fr2, 9, 0, 1, 0) },
				h => Assert.Equal(new[] { -20, 20 }, new[] { h.Ymin_mm, h.Ymax_mm }));
		}

		[Theory]
		[InlineData(FR2Event.PowerOff, 5800)]
		[InlineData(FR2Event.BatteryPulled, 5800)]
		[InlineData(FR2Event.Restart, 5300)]   // the event before the restart
		[InlineData(FR2Event.Error, 5800)]     // no power cycle after: the last event
		public void SegmentsEndAtTheirPowerCycle(byte ending, int end)
		{
			string dir = Write("FR2", new byte[1000], Audio,
				NewUse(0, 0, PowerOn),
				Record(FR2Event.StartAudio, 100),
				Record(FR2Event.StartECG, 100),
				Record(FR2Event.BatteryLow, 400),
				Record(ending, 500));

			IIncidentCase c = Open(dir);

			// Samples are counted from 3800 ms at 5 ms each: an end of 5800 gives 400 and an end
			// of 5300 gives 300.
			Assert.Equal((end - 3800) / 5, c.ECGDataSegments[0].GetData(0, 1000, out int[] d));
			Assert.Equal(end, c.AudioSegments[0].EndTime);
		}

		[Theory]
		[InlineData(FR2Event.PowerOff, 16384)]   // 16000 bytes, rounded up to whole 512-byte blocks
		[InlineData(FR2Event.Restart, 8000)]     // 8000 bytes, not rounded after an indefinite end
		public void AudioOfTheNextUseFollowsInTheFile(byte ending, int offset)
		{
			string dir = Write("FR2", new byte[0], Audio,
				NewUse(0, 0, PowerOn),
				Record(FR2Event.StartAudio, 100),
				Record(FR2Event.ShockDecision, 300),
				Record(ending, 500),
				ContinuedUse(0, 0, PowerOn.AddMinutes(1), 0),
				Record(FR2Event.StartAudio, 100),
				Record(FR2Event.PowerOff, 300));

			// The second use was powered on one minute after the first, hence 63800 ms.
			IAudioDataSegment second = Open(dir).AudioSegments[1];

			Assert.Equal(63800, second.StartTime);
			Assert.Equal(offset % 251, second.GetData()[0]);
		}

		[Fact]
		public void OverlappingAudioEndsWhereTheNextStarts()
		{
			string dir = Write("FR2", new byte[0], Audio,
				NewUse(0, 0, PowerOn),
				Record(FR2Event.StartAudio, 100),
				Record(FR2Event.StartAudio, 300),
				Record(FR2Event.PowerOff, 500));

			AudioDataSegmentCollection audio = Open(dir).AudioSegments;

			// The first audio segment is cut to end at 4800, where the second starts, so it holds
			// 1000 ms, that is 8000 bytes. The second still starts at byte 16384.
			Assert.Equal(4800, audio[0].EndTime);
			Assert.Equal(8000, audio[0].GetData().Length);
			Assert.Equal(16384 % 251, audio[1].GetData()[0]);
		}

		[Theory]
		[InlineData(null, 157)]
		[InlineData(false, 157)]
		[InlineData(true, 52)]
		public void PediatricPadsChosenAtImportAreKeptWithTheCase(bool? pediatric, int joules)
		{
			string dir = Write("FR2", new byte[0], Audio, NewUse(0, 0, PowerOn), Shock(100, 9474));

			IIncidentCase c = Open(dir, pediatric);

			// The choice passed at opening is kept as given, null included.
			Assert.Equal(pediatric, ((IFR2IncidentCase)c).WithPediatricPads);
			Assert.Equal(joules, ((IShockEvent)c.Events[1]).Energy.DecimalValue);
		}

		[Fact]
		public void RecordingOfAnotherModelIsRefused()
		{
			// The HS1 files are packed by hand into a .hic archive, so both finding the folder and
			// opening the archive are checked. The folder gives no candidate and the archive opens
			// as null.
			string dir = Write("HS1", new byte[0], Audio, NewUse(0, 0, PowerOn));
			string archive = dir + ".hic";
			HicMemberFilenameMap members = HicUtility.GetMemberFilenameMap();
			foreach (string f in Directory.GetFiles(dir))
				members.Add(f, Path.GetFileName(f));
			using (IHicWriter writer = HicUtility.GetWriter(archive))
				writer.Create(members);

			Assert.Empty(CaseLoader.FerretForCases(dir, 0));
			Assert.Null(CaseLoader.LoadIncidentCase(archive));
		}
	}
}
