/*
 * Checks the rules behind XL handling at two levels. XLEvent decodes event records straight from
 * bytes to type, time and caption, and stops at a damaged record. Whole recordings written by
 * XLFiles are found, imported and opened to check refusals and how segment starts are kept or
 * moved. Each recording test uses its own XLFiles folder, deleted on disposal.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;
using Zentevik.LanmeBex.DataSDK.Impl;
using Zentevik.LanmeBex.DataSDK.XL;

namespace Zentevik.LanmeBex.DataSDK.Tests.XL
{
	/// <summary>
	/// The rules that finding, importing and opening XL recordings rest on.
	/// </summary>
	public class XLRuleTests
	{
		private static MonitorEventCollection Decode(params byte[][] records)
		{
			// Event times are offsets in milliseconds from the given base date; text is read as
			// ASCII.
			XLEvent decoder = new XLEvent(new DateTime(2019, 3, 4), Encoding.ASCII);
			return decoder.DecodeEvents(new MemoryStream(records.SelectMany(r => r).ToArray()));
		}

		/// <summary>
		/// Id 17 decodes as high or low alarm by its value against the limits: 200 is above 150,
		/// and 40 is below 50. Unknown values and ids decode as unknown with the raw number in the
		/// caption.
		/// </summary>
		[Theory]
		[InlineData(1, new byte[] { 0, 1, 0, 0, 0, 150, 0, 80, 0, 0, 0 }, MonitorEventType.Shock, "Shock 1")]
		[InlineData(3, new byte[] { 0, 0, 0, 60, 0, 30 }, MonitorEventType.pacingStart, "60")]
		[InlineData(13, new byte[] { (byte)'V', (byte)'F', 0, 9 }, MonitorEventType.analysisResult, "VF")]
		[InlineData(17, new byte[] { 0, 200, 0, 50, 0, 150 }, MonitorEventType.hrHighAlarm, "200")]
		[InlineData(17, new byte[] { 0, 40, 0, 50, 0, 150 }, MonitorEventType.hrLowAlarm, "40")]
		[InlineData(18, new byte[] { 0, 85, 0, 90 }, MonitorEventType.spo2LowAlarm, "85")]
		[InlineData(22, new byte[] { 1 }, MonitorEventType.powerCycleOff, null)]
		[InlineData(22, new byte[] { 9 }, MonitorEventType.unknown, "9")]
		[InlineData(23, new byte[] { 0 }, MonitorEventType.modeAED, null)]
		[InlineData(32, new byte[] { 0, 3 }, MonitorEventType.leadChange, "V1")]
		[InlineData(7, new byte[0], MonitorEventType.unknown, "id=7")]
		[InlineData(70, new byte[0], MonitorEventType.unknown, "70")]
		public void EventRecordsDecodeToTheirTypeAndData(int id, byte[] data, MonitorEventType type, string in_caption)
		{
			// Every record is built at 1234 ms and must decode to exactly one event.
			IMonitorEvent ev = Decode(XLFiles.Event(id, 1234, data)).Single();

			Assert.Equal(type, ev.TypeOfEvent);
			Assert.Equal(1234, ev.Milliseconds);
			if (in_caption != null)
			{
				Assert.Contains(in_caption, ev.Caption);
			}
		}

		[Fact]
		public void ProprietaryEventIsNotInternal()
		{
			Assert.True(MonitorEvent.NotInternalEvent(Decode(XLFiles.Event(50, 1234)).Single()));
		}

		[Fact]
		public void DecodingStopsAtARecordTooShortOrCutOff()
		{
			// The record length counts its 8-byte header. cut_off keeps 6 bytes, so its time is
			// missing and only the two whole events survive. too_short claims length 4, below the
			// header size, so decoding stops there and the later event at 400 ms is lost too.
			byte[] cut_off = XLFiles.Event(5, 300).Take(6).ToArray();
			byte[] too_short = { 0, 4, 0, 5 };

			Assert.Equal(new[] { 100, 200 }, Decode(XLFiles.Event(5, 100), XLFiles.Event(51, 200), cut_off).Select(e => e.Milliseconds).ToArray());
			Assert.Equal(new[] { 100 }, Decode(XLFiles.Event(5, 100), too_short, XLFiles.Event(5, 400)).Select(e => e.Milliseconds).ToArray());
		}

		[Fact]
		public void IncidentInformationWithoutItsTimeIsRefused()
		{
			// Without tag 26 the incident information is refused, and the message names that tag.
			LanmeBexException e = Assert.Throws<LanmeBexException>(
				() => new XLIncidentInformation(new MemoryStream(XLFiles.IncidentInformation("Heartstream XL", false))));

			Assert.Contains("26", e.Message);
		}

		[Theory]
		[InlineData(true)]
		[InlineData(false)]
		public void RecordingWithoutECGRhythmDataIsNotImported(bool with_index)
		{
			using (XLFiles files = new XLFiles())
			{
				// A null ECG array writes no .d06 file, so the recording has segment starts but no
				// rhythm data.
				files.Write("inc", "Heartstream XL", with_index, null, XLFiles.Sos(0, 0, 2, 0));

				Assert.Null(files.ImportAndOpen());
				// A refused import leaves no file in the store.
				Assert.Empty(Directory.GetFiles(Path.Combine(files.Dir, "store")));
			}
		}

		[Theory]
		[InlineData(true)]
		[InlineData(false)]
		public void RecordingOfAnotherModelIsNotFound(bool with_index)
		{
			using (XLFiles files = new XLFiles())
			{
				// A recording of another model is not offered as an XL candidate, with or without
				// an index.
				files.Write("inc", "Heartstream FR", with_index, XLFiles.Samples(1, 2), XLFiles.Sos(0, 0, 2, 0));

				Assert.Empty(CaseLoader.FerretForCases(files.Dir, 0).Where(c => c.Source == "XL"));
			}
		}

		/// <summary>
		/// The second segment start is kept when the shock follows it by 100 ms and dropped at 60
		/// ms. The four samples then form one segment of 4 or two segments of 2, which 4 /
		/// n_segments gives.
		/// </summary>
		[Theory]
		[InlineData(60, 1)]
		[InlineData(100, 2)]
		public void SegmentStartJustBeforeAShockIsDropped(int shock_delay, int n_segments)
		{
			using (XLFiles files = new XLFiles())
			{
				files.Write("inc", "Heartstream XL", true, XLFiles.Samples(10, -20, 30, -40),
					XLFiles.Sos(1000, 0, 2, 0), XLFiles.Sos(5000, 0, 2, 4), XLFiles.Shock(5000 + shock_delay, 150, 80));

				IIncidentCase c = files.ImportAndOpen();

				Assert.Equal(n_segments, c.Events.Count(e => e is IStartOfSegmentEvent));
				Assert.Equal(n_segments, c.ECGDataSegments.Count);
				int[] samples;
				Assert.All(c.ECGDataSegments, s => Assert.Equal(4 / n_segments, s.GetData(0, 4, out samples)));
			}
		}

		[Fact]
		public void ECGSegmentStartTakesTheSampleIndexOfItsPCISegmentStart()
		{
			using (XLFiles files = new XLFiles())
			{
				// The PCI segment start at position 4 gives the ECG start its sample index, so the
				// ECG segment begins at the third sample, 30.
				files.Write("inc", "Heartstream XL", true, XLFiles.Samples(10, -20, 30, -40),
					XLFiles.Sos(1000, 0, 2, 0), XLFiles.Sos(1000, 1, 0, 4));

				IIncidentCase c = files.ImportAndOpen();

				IStartOfSegmentEvent ecg_start = c.Events.OfType<IStartOfSegmentEvent>().Single(e => e.DataType == SegmentDataType.ECGData);
				Assert.Equal(4, ecg_start.SampleIndex);
				int[] samples;
				c.ECGDataSegments.Single().GetData(0, 2, out samples);
				Assert.Equal(new[] { 30, -40 }, samples);
			}
		}
	}
}
