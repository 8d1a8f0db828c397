/*
 * Writes HS1-family recordings into a temporary src folder, finds them with
 * CaseLoader.FerretForCases, imports each into a LocalFileDataStore and opens the stored case to
 * check device info, start time and its type, events and data segments. xUnit builds a new
 * instance per test, so each test gets its own folder, and Dispose deletes that folder with both
 * src and store. The ResearchMode collection keeps these tests from running alongside other tests
 * in that collection while the static InternalApi.ResearchMode flag is switched.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;
using Zentevik.LanmeBex.DataSDK.HS1;
using Zentevik.LanmeBex.DataSDK.Impl;
using static Zentevik.LanmeBex.DataSDK.Tests.HS1.HS1Files;

namespace Zentevik.LanmeBex.DataSDK.Tests.HS1
{
	/// <summary>
	/// Find, import and open each kind of HS1-family recording through CaseLoader.
	/// </summary>
	[Collection("ResearchMode")]
	public class HS1JobTests : IDisposable
	{
		/// <summary>
		/// UseRecords powers on at 1000 s and retrieves at 1010 s, so the expected start time is
		/// this UTC moment in local time, minus 10 s.
		/// </summary>
		private static readonly DateTime Retrieved = new DateTime(2024, 4, 9, 12, 0, 10, DateTimeKind.Utc);
		private readonly string mDir = Path.Combine(Path.GetTempPath(), "hs1-" + Guid.NewGuid().ToString("N"));
		private readonly LocalFileDataStore mStore;

		public HS1JobTests()
		{
			Directory.CreateDirectory(Path.Combine(mDir, "src"));
			mStore = new LocalFileDataStore(Path.Combine(mDir, "store"));
		}

		public void Dispose()
		{
			Directory.Delete(mDir, true);
		}

		private string Src(string name)
		{
			return Path.Combine(mDir, "src", name);
		}

		/// <summary>Imports the candidate under its id, checks a second import is refused, opens it.</summary>
		private IIncidentCase ImportAndOpen(ICaseCandidate candidate)
		{
			Assert.True(candidate.Load(mStore, candidate.CandidateId));
			// Importing under the same id a second time must be refused with
			// AlreadyExistException.
			Assert.Throws<AlreadyExistException>(() => candidate.Load(mStore, candidate.CandidateId));
			// The imported case is a file named after the candidate id in the store folder.
			return CaseLoader.LoadIncidentCase(Path.Combine(mStore.Path, candidate.CandidateId + LocalFileDataStore.FILE_EXT));
		}

		private static int[] Samples(IECGDataSegment segment)
		{
			int[] data;
			int n = segment.GetData(0, 10000, out data);
			return data.Take(n).ToArray();
		}

		[Fact]
		public void PatientEventsCaseIsFoundImportedAndOpened()
		{
			WritePatientCase(Path.Combine(mDir, "src"), "rescue", "HS1", Retrieved);

			ICaseCandidate candidate = Assert.Single(CaseLoader.FerretForCases(mDir, 1));
			// The id joins the header serial, use record id 7 and use count 0.
			Assert.Equal(Serial + "-7-0", candidate.CandidateId);
			IIncidentCase opened = ImportAndOpen(candidate);

			Assert.Equal("HS1", opened.DeviceInfo.DeviceName);
			Assert.Equal(Serial, opened.DeviceInfo.SerialNumber);
			Assert.Equal(Retrieved.ToLocalTime().AddSeconds(-10), opened.StartTime);
			Assert.Equal(TimestampType.LoadtimeSet, opened.StartTimeType);
			// Times run from power on at 1000 s: the cartridge record at 1001 s gives 1000, the
			// other events carry their own millisecond fields, and the retrieve record adds no
			// event.
			Assert.Equal(new[] { "Power on@0", "Pads cartridge@1000", "Recording started@2000", "Impedance range change@3000", "Impedance range change@4000", "Shock 1@5250" },
				opened.Events.Select(e => e.Caption + "@" + e.Milliseconds));
			// Impedance 7700 is 90 ohms, which HS1RuleTests maps to 156.2 J for adult pads.
			Assert.Equal(156.2m, ((IShockEvent)opened.Events.Last()).Energy.DecimalValue);
			IECGDataSegment ecg = Assert.Single(opened.ECGDataSegments);
			// 400 ECG samples starting at 2000 ms span 2000 ms.
			Assert.Equal(new[] { 2000, 4000 }, new[] { ecg.StartTime, ecg.EndTime });
			Assert.NotEmpty(Samples(ecg));
		}

		[Fact]
		public void ResearchModeAddsUnfilteredEcgCmcAndZSplitAtRangeChanges()
		{
			WritePatientCase(Path.Combine(mDir, "src"), "rescue", "HS1", Retrieved);
			ICaseCandidate candidate = Assert.Single(CaseLoader.FerretForCases(mDir, 1));
			IIncidentCase opened = ImportAndOpen(candidate);

			InternalApi.ResearchMode = true;
			ECGDataSegmentCollection segments;
			try
			{
				segments = opened.ECGDataSegments;
			}
			finally
			{
				// The flag is reset in finally, so a failure does not leave research mode on for
				// later tests.
				InternalApi.ResearchMode = false;
			}

			Assert.Equal(new[] { "HS1ECGDataSegment", "HS1UnfilteredECGDataSegment", "HS1CMCDataSegment", "HS1ZDataSegment", "HS1ZDataSegment", "HS1ZDataSegment" },
				segments.Select(s => s.GetType().Name));
			// Differences 3, -3, ... summed back to levels.
			Assert.Equal(Enumerable.Range(0, 400).Select(i => i % 2 == 0 ? 3 : 0), Samples(segments[1]));
			Assert.Equal(100, Samples(segments[2]).Length);
			IRenderingHints cmc = (IRenderingHints)segments[2];
			Assert.Equal(new[] { -20, 20 }, new[] { cmc.Ymin_mm, cmc.Ymax_mm });
			// Z from 1000 to 6000 ms, Low until the change to Mid at 3000, then 430 ms later Mid until 4000, then Hi.
			HS1ZDataSegment[] z = segments.OfType<HS1ZDataSegment>().ToArray();
			Assert.Equal(new[] { "1000-3000:650", "3430-4000:3000", "4430-6000:9000" }, z.Select(s => s.StartTime + "-" + s.EndTime + ":" + s.ScaleMax));
			// The 500 Z samples cover 5000 ms, 10 ms each. 3430 ms falls on sample 243, which is
			// odd, so the segment opens with -100. Z values are not summed the way the unfiltered
			// ECG ones are.
			Assert.Equal(new[] { -100, 100, -100 }, Samples(z[1]).Take(3));
			// A window that ends before the Z data starts at 1000 gives an empty segment.
			HS1ZDataSegment early = new HS1ZDataSegment((HS1IncidentCase)opened, 9, 0, 500, ZRangeType.Low);
			Assert.Equal(new[] { 1000, 1000 }, new[] { early.StartTime, early.EndTime });
		}

		[Fact]
		public void CodCaseIsFoundImportedAndOpenedWithItsTimStartTime()
		{
			// This case has no device info block: the device comes from the .pud file, the start
			// time from the .tim text, and the ECG is written little-endian.
			File.WriteAllBytes(Src("cod.d23"), Cat(Header("d23"), Button(500), StartRecording(501, 1000, 3), Shock(503, 4300, 7700)));
			File.WriteAllBytes(Src("cod.pud"), Cat(Ascii("HS1", 20), Ascii(Serial, 20), Ascii("M5066A", 20), Ascii("DEV", 20), new byte[20], Ascii("B", 20), new byte[40]));
			File.WriteAllText(Src("cod.tim"), "20240409120000");
			File.WriteAllBytes(Src("cod.d06"), Lead("d06", 1000, HS1Files.Samples(200, 2), false));
			DateTime tim = new DateTime(2024, 4, 9, 12, 0, 0);

			ICaseCandidate candidate = Assert.Single(CaseLoader.FerretForCases(mDir, 1));
			// With a .tim file, the id joins the serial and the .tim text instead of the use
			// record and use count.
			Assert.Equal(Serial + "-20240409120000", candidate.CandidateId);
			Assert.Equal(tim, candidate.IncidentTimestamp);
			IIncidentCase opened = ImportAndOpen(candidate);

			Assert.Equal(tim, opened.StartTime);
			Assert.Equal(TimestampType.DeviceInternal, opened.StartTimeType);
			// Times run from the first record, the button at 500 s, which gets 0.
			Assert.Equal(new[] { "Info button pressed@0", "Recording started@1000", "Shock 1@4300" },
				opened.Events.Select(e => e.Caption + "@" + e.Milliseconds));
			IECGDataSegment ecg = Assert.Single(opened.ECGDataSegments);
			// 200 samples starting at 1000 ms end at 2000 ms.
			Assert.Equal(new[] { 1000, 2000 }, new[] { ecg.StartTime, ecg.EndTime });
		}

		[Fact]
		public void DeviceEventHistoryGivesOneCasePerPatientUse()
		{
			// Each use gets one .ecz block: use number, start 2000 ms, sample count and the
			// samples, followed by four more 32-bit fields.
			Func<uint, int, byte[]> use = (n, samples) => Cat(U32(n), U32(2000), U32(samples), Cat(HS1Files.Samples(samples, 5).Select(v => U16(v)).ToArray()), U32(0), U32(0), U32(1000), U32(0));
			// Use record 9 holds uses 4 and 5, with a power on and a button press between them.
			File.WriteAllBytes(Src("dev.d20"), Cat(Header("d20", 9), DeviceInfo("FRx"), UseRecords(4, Retrieved), PowerOn(2000), Button(2001), UseRecords(5, Retrieved)));
			File.WriteAllBytes(Src("dev.ecz"), Cat(Header("ecz", 9), use(4, 200), use(5, 400)));

			ICaseCandidate[] candidates = CaseLoader.FerretForCases(mDir, 1).OrderBy(c => c.CandidateId).ToArray();
			Assert.Equal(new[] { Serial + "-9-4", Serial + "-9-5" }, candidates.Select(c => c.CandidateId));
			Assert.Equal(new[] { "dev.d20", "dev.d20" }, candidates.Select(c => c.CaseFile));
			DateTime start = new DateTime(2017, 6, 6, 6, 6, 6);
			((CaseCandidate)candidates[1]).SetTimestamp(start);
			IIncidentCase[] opened = candidates.Select(ImportAndOpen).ToArray();

			Assert.Equal(new[] { "FRx", "FRx" }, opened.Select(c => c.DeviceInfo.DeviceName));
			Assert.Equal(new[] { TimestampType.LoadtimeSet, TimestampType.LoadtimeOverride }, opened.Select(c => c.StartTimeType).ToArray());
			Assert.Equal(start, opened[1].StartTime);
			Assert.All(opened, c => Assert.Equal(6, c.Events.Count));
			// 200 and 400 samples starting at 2000 ms end at 3000 and 4000 ms.
			Assert.Equal(new[] { 3000, 4000 }, opened.Select(c => c.ECGDataSegments.Single().EndTime));
		}

		[Fact]
		public void OverridingStartTimeIsStoredAndReadBackAsTheStartTime()
		{
			WritePatientCase(Path.Combine(mDir, "src"), "rescue", "HS1", Retrieved);
			CaseCandidate candidate = (CaseCandidate)Assert.Single(CaseLoader.FerretForCases(mDir, 1));
			DateTime start = new DateTime(2023, 1, 2, 3, 4, 5);
			// Set before import, the override is what the stored case reports, with type
			// LoadtimeOverride.
			candidate.SetTimestamp(start);

			IIncidentCase opened = ImportAndOpen(candidate);

			Assert.Equal(start, opened.StartTime);
			Assert.Equal(TimestampType.LoadtimeOverride, opened.StartTimeType);
		}
	}
}
