/*
 * Exports an opened case to ErXml files and reads them back. The first test writes an XL incident
 * with XLFiles, imports and opens it, and exports it. It then deserializes Index.xml, the event
 * list and the waveform list that the index names, and checks device, shock, mark, alarm and raw
 * samples. The second test writes an MRx recording, imports and opens it, and exports it. It then
 * finds, imports and opens that export again, and checks that the order of the leads survives the
 * round trip.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;
using Zentevik.LanmeBex.DataSDK.ErXml;
using Zentevik.LanmeBex.DataSDK.Impl;
using Zentevik.LanmeBex.DataSDK.Tests.ErXmlDevice;
using Zentevik.LanmeBex.DataSDK.Tests.XL;

namespace Zentevik.LanmeBex.DataSDK.Tests.ErXml
{
	/// <summary>
	/// Export a case opened through CaseLoader and read the written files back.
	/// </summary>
	public class ErXmlExportTests
	{
		/// <summary>
		/// Opens folder/file and deserializes it as T; the stream is disposed once the object is
		/// built.
		/// </summary>
		private static T Read<T>(string folder, string file)
		{
			using (Stream s = File.OpenRead(Path.Combine(folder, file)))
			{
				return Deserializer.Deserialize<T>(s);
			}
		}

		[Fact]
		public void OpenedXLCaseIsExportedWithItsDeviceEventsAndSamples()
		{
			using (XLFiles files = new XLFiles())
			{
				// The alarm record lists its values as 150, 50, 120, but the export is expected to
				// write them as hr, hrHiLimit, hrLowLimit, that is 150, 120, 50. Of the mark
				// payload, only the ASCII text is expected back, as the mark param.
				files.Write("inc1", "Heartstream XL", true, XLFiles.Samples(10, -20, 30, -40),
					XLFiles.Sos(1000, 0, 2, 0), XLFiles.Shock(1500, 150, 80),
					XLFiles.Event(21, 2000, new byte[] { 0, 0, 5 }.Concat(Encoding.ASCII.GetBytes("Hello")).ToArray()),
					XLFiles.Event(17, 17000, 0, 150, 0, 50, 0, 120));
				// The export folder sits inside the XLFiles folder.
				string folder = Path.Combine(files.Dir, "export");

				IIncidentCase opened = files.ImportAndOpen();

				ErXmlExporter.Export(opened, folder);

				deviceData index = Read<deviceData>(folder, "Index.xml");
				Assert.Equal("SN1", index.deviceInfo.serialNumber);
				Assert.Equal(opened.IncidentCaseId, index.use.id);
				Assert.Equal(new DateTime(2019, 3, 4, 5, 6, 7), index.use.realStartTime);

				// The event file's path is taken from the index, not assumed, so these reads
				// follow whatever name the exporter wrote.
				eventListEvt shock = Read<eventList>(folder, index.use.eventFile).evt.Single(e => e.type == "Shock");
				Assert.Equal(1500, shock.time);
				Assert.Equal(150, shock.GetMRxMeasurementParam(MeasurementType.energy).DecimalValue);
				Assert.Equal(80, shock.GetMRxMeasurementParam(MeasurementType.ptImpedance).DecimalValue);
				eventListEvt mark = Read<eventList>(folder, index.use.eventFile).evt.Single(e => e.type == "mark");
				Assert.Equal("Hello", mark.param.Single(p => p.type == "mark").value);
				eventListEvt alarm = Read<eventList>(folder, index.use.eventFile).evt.Single(e => e.type == "hrHighAlarm");
				Assert.Equal(new[] { "hr=150", "hrHiLimit=120", "hrLowLimit=50" }, alarm.param.Select(p => p.type + "=" + p.value));

				waveFormListWaveForm wf = Read<waveFormList>(folder, index.use.waveFormFile).waveForm.Single();
				Assert.Equal(1000, wf.startTime);
				byte[] bytes = File.ReadAllBytes(Path.Combine(folder, wf.file));
				// Rebuilds each 16-bit sample from the .dat file in the byte order the waveform
				// entry declares. Big-endian puts the high byte first, so -20 is stored as FF EC
				// and read back as (0xFF << 8 | 0xEC) cast to short, giving -20. Otherwise
				// BitConverter reads the pair in the machine's byte order.
				short[] samples = Enumerable.Range(0, wf.samples)
					.Select(i => wf.bigEndian ? (short)(bytes[2 * i] << 8 | bytes[2 * i + 1]) : BitConverter.ToInt16(bytes, 2 * i))
					.ToArray();
				Assert.Equal(new short[] { 10, -20, 30, -40 }, samples);
			}
		}

		[Fact]
		public void ExportedMRxCaseIsFoundImportedAndOpenedAgainWithItsLeads()
		{
			// Each run gets a Guid-named temp folder, deleted in the finally block even when an
			// assertion fails.
			string dir = Path.Combine(Path.GetTempPath(), "erxml-export-" + Guid.NewGuid().ToString("N"));
			// Builds one waveForm element of two big-endian 16-bit samples at 250 Hz, for the
			// given file, lead and start time.
			Func<string, string, int, string> wave_form = (file, lead, start) => "<waveForm file='" + file + "' lead='" + lead
				+ "' channel='1' startTime='" + start + "' sampleRate='250' samples='2' bitsPerSample='16' bigEndian='true' lsbUnit='0.005' unit='mV' scaleMax='5' scaleMin='-5'/>";
			// Expects exactly one candidate under the folder, since Single throws on none or
			// several. It loads that candidate into a store inside the same folder and opens the
			// .hic named by the candidate id.
			Func<string, IIncidentCase> import_and_open = found =>
			{
				ICaseCandidate candidate = CaseLoader.FerretForCases(found, 1).Single();
				LocalFileDataStore store = new LocalFileDataStore(Path.Combine(found, "store"));
				Assert.True(candidate.Load(store, candidate.CandidateId));
				return CaseLoader.LoadIncidentCase(Path.Combine(store.Path, candidate.CandidateId + LocalFileDataStore.FILE_EXT));
			};
			try
			{
				// Writes leadII (at 1000 ms) before leadI (at 2000 ms), so the expected order is
				// not the natural lead order.
				string recording = ErXmlFiles.WriteRecording(Path.Combine(dir, "src", "mrx"), "LanmeBex MRx", "MRX-7", ErXmlFiles.Evt("powerCycleOn", 0),
					wave_form("ii.dat", "leadII", 1000) + wave_form("i.dat", "leadI", 2000));
				// Big-endian bytes: 00 01 and 00 02 give samples 1 and 2; i.dat gives 3 and 4.
				File.WriteAllBytes(Path.Combine(recording, "ii.dat"), new byte[] { 0, 1, 0, 2 });
				File.WriteAllBytes(Path.Combine(recording, "i.dat"), new byte[] { 0, 3, 0, 4 });
				IIncidentCase opened = import_and_open(Path.Combine(dir, "src"));

				// Exports under exported/mrx so that searching exported finds the export alone;
				// the store folder of the second import is also created there.
				ErXmlExporter.Export(opened, Path.Combine(dir, "exported", "mrx"));
				IIncidentCase again = import_and_open(Path.Combine(dir, "exported"));

				// leadII opens as lead 2 and leadI as lead 1, and the segments keep the order they
				// were written in, both before and after the export.
				Assert.Equal(new[] { 2, 1 }, opened.ECGDataSegments.Select(s => s.LeadID).ToArray());
				Assert.Equal(new[] { 2, 1 }, again.ECGDataSegments.Select(s => s.LeadID).ToArray());
			}
			finally
			{
				Directory.Delete(dir, true);
			}
		}
	}
}
