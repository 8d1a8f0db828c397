/*
 * End-to-end tests that find, import and open MRx and Solo recordings through CaseLoader.
 * ErXmlFiles writes the recordings, placed directly in the searched folder or packed into a .tsv
 * upload. Each candidate is loaded into a LocalFileDataStore as a .hic archive, which is then
 * opened to check device info, events, trends and ECG samples. All files live under the base
 * class's mDir, which xUnit removes by calling Dispose after each test.
 */
using System.IO;
using System.Linq;
using System.Text;
using Xunit;
using Zentevik.LanmeBex.DataSDK.Impl;
using Zentevik.LanmeBex.DataSDK.Util;

namespace Zentevik.LanmeBex.DataSDK.Tests.ErXmlDevice
{
	/// <summary>
	/// Find, import and open MRx and Solo recordings as a caller does, through CaseLoader.
	/// </summary>
	public class ErXmlDeviceJobTests : ErXmlFiles
	{
		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void MRxRecordingIsFoundImportedAndOpened(bool as_tsv)
		{
			string found = Path.Combine(mDir, "found");
			// B.xml is acquired and later deleted, so only A.xml is expected in the archive, while
			// the events still list all three 12-lead entries.
			string recording = WriteRecording(Path.Combine(as_tsv ? mDir : found, "mrx"), "LanmeBex MRx", "MRX-7",
				Evt("powerCycleOn", 0)
				+ Evt("ecg12LeadAcquired", 2000, "fileName", "ecg12/A.xml")
				+ Evt("ecg12LeadAcquired", 3000, "fileName", "ecg12/B.xml")
				+ Evt("ecg12LeadDeleted", 4000, "fileName", "ecg12/B.xml")
				+ "<evt type='cprVentEvent' time='5000'><param type='ventInflationTime' value='1.5' unit='percent'/>"
				+ "<param type='ventVolumeZ' value='0.25' unit='ohms'/></evt>"
				+ Evt("cprVentEvent", 6000)
				+ "<vs type='hr' time='1500' value='72' unit='bpm'/>",
				"<waveForm file='ecg.dat' lead='leadII' channel='1' startTime='1000' sampleRate='250' samples='3' bitsPerSample='16'"
				+ " bigEndian='true' lsbUnit='0.005' unit='mV' scaleMax='5' scaleMin='-5'/>",
				"ecg12/A.xml", "<ecg12/>", "ecg12/B.xml", "<ecg12/>");
			// Big-endian samples: 00 01 is 1, FF FE is -2, 01 2C is 300.
			File.WriteAllBytes(Path.Combine(recording, "ecg.dat"), new byte[] { 0, 1, 0xff, 0xfe, 1, 0x2c });
			// These bytes precede the tar.gz in the .tsv file and are expected back unchanged as
			// RoutingHeader.
			byte[] header = Encoding.ASCII.GetBytes("ROUTE ward-3\n");
			if (as_tsv)
			{
				Directory.CreateDirectory(found);
				WriteTsv(Path.Combine(found, "upload.tsv"), header, recording);
			}

			ICaseCandidate candidate = Assert.Single(CaseLoader.FerretForCases(found, 1));
			Assert.Equal(as_tsv ? "MRxTsv" : "MRx", candidate.Source);
			Assert.Equal("MRX-7", candidate.CandidateId);
			Assert.Equal(Start, candidate.IncidentTimestamp);
			if (as_tsv)
				Assert.Equal(header, ((IRoutingData)candidate).RoutingHeader);

			LocalFileDataStore store = new LocalFileDataStore(Path.Combine(mDir, "store"));
			// A second load under the same id throws AlreadyExistException instead of overwriting
			// case1.hic.
			Assert.True(candidate.Load(store, "case1"));
			Assert.Throws<AlreadyExistException>(() => candidate.Load(store, "case1"));
			string archive = Path.Combine(store.Path, "case1.hic");
			Assert.Equal(new[] { "ecg12/A.xml" }, Members(archive, "ecg12/"));

			IIncidentCase c = CaseLoader.LoadIncidentCase(archive);
			Assert.Equal("LanmeBex MRx", c.DeviceInfo.DeviceName);
			Assert.Equal("SN42", c.DeviceInfo.SerialNumber);
			Assert.Equal("B.06", c.DeviceInfo.SoftwareVersion);
			Assert.Equal(Start, c.StartTime);
			// Six evts were written but five events are expected: the second cprVentEvent, which
			// has no params, is not among them.
			Assert.Equal(new[] { "Power on", "12-lead ECG acquired", "12-lead ECG acquired", "12-lead ECG deleted", "CPR ventilation" },
				c.Events.Select(e => e.Caption));
			Assert.Equal(new[] { "ecg12/A.xml", "ecg12/B.xml", "ecg12/B.xml" }, c.Events.OfType<TwelveLeadDataEvent>().Select(e => e.Filename));
			ICprVentilationEvent vent = c.Events.OfType<ICprVentilationEvent>().Single();
			Assert.Equal(0.25m, vent.Dz.DecimalValue);
			// The event's time of 5000 ms is added to the recording start, giving Start plus 5 s.
			Assert.Equal(Start.AddSeconds(5), vent.Timestamp);

			ITrending hr = Assert.Single(c.Trendings);
			Assert.Equal(1500, hr.Milliseconds);
			Assert.Equal(72m, hr.Value.DecimalValue);

			IECGDataSegment ecg = Assert.Single(c.ECGDataSegments);
			int[] samples;
			// Asking for 10 samples returns the 3 that exist; the array still has 10 slots, and
			// the rest stay 0.
			Assert.Equal(3, ecg.GetData(0, 10, out samples));
			Assert.Equal(new[] { 1, -2, 300, 0, 0, 0, 0, 0, 0, 0 }, samples);
			Assert.Equal(2, ecg.LeadID);
			// Three samples at 250 Hz are 4 ms apart, so 1000 + 3 × 4 = 1012.
			Assert.Equal(1012, ecg.EndTime);
		}

		[Fact]
		public void SoloRecordingIsFoundImportedAndOpened()
		{
			// The Solo recording has a vital sign but no waveforms; the case is still expected to
			// have no trends and no ECG segments.
			WriteRecording(Path.Combine(mDir, "solo"), "CPR meter", "S-1",
				Evt("powerCycleOn", 0)
				+ Evt("cprCompEvent", 1000, "depth", "52")
				+ Evt("cprPressDeeperLevel2", 1500)
				+ Evt("cprPressDeeperLevel2Removed", 2500)
				+ Evt("cprSessionSummary", 9000, "compressions", "30")
				+ "<vs type='hr' time='1500' value='72' unit='bpm'/>");

			ICaseCandidate candidate = Assert.Single(CaseLoader.FerretForCases(mDir, 1));
			Assert.Equal("Solo", candidate.Source);
			LocalFileDataStore store = new LocalFileDataStore(Path.Combine(mDir, "store"));
			Assert.True(candidate.Load(store, candidate.CandidateId));

			// The archive is named after the candidate id S-1, which the Load call used.
			IIncidentCase c = CaseLoader.LoadIncidentCase(Path.Combine(store.Path, "S-1.hic"));
			Assert.Equal("CPR meter", c.DeviceInfo.DeviceName);
			Assert.Equal(new[] { "Power on", "CPR compression", "CPR press deeper feedback", "CPR press deeper feedback removed", "CPR session summary" },
				c.Events.Select(e => e.Caption));
			Assert.Equal(new[] { 0, 1000, 1500, 2500, 9000 }, c.Events.Select(e => e.Milliseconds));
			Assert.Empty(c.Trendings);
			Assert.Empty(c.ECGDataSegments);
		}
	}
}
