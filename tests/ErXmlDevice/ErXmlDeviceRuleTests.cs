/*
 * Theory tests of the rules behind opening MRx and Solo recordings. Each parser's DecodeEvent maps
 * an evt type to an event class and event type. MRxEventParser.DecodeVitalSign turns a vital sign
 * into a trend only when the unit fits. Other tests cover which 12-lead files are packed, which
 * device names open as which case class, and that .tsv files without a recording give no
 * candidate. The recording tests write through ErXmlFiles into mDir and load into a store there.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;
using Zentevik.LanmeBex.DataSDK.ErXml;
using Zentevik.LanmeBex.DataSDK.ErXmlDevice;
using Zentevik.LanmeBex.DataSDK.Impl;
using Zentevik.LanmeBex.DataSDK.MRx;
using Zentevik.LanmeBex.DataSDK.Solo;

namespace Zentevik.LanmeBex.DataSDK.Tests.ErXmlDevice
{
	/// <summary>
	/// The rules that opening MRx and Solo recordings rests on: event classes by type, vital signs to
	/// trends, the 12-lead files packed, recordings of other devices refused.
	/// </summary>
	public class ErXmlDeviceRuleTests : ErXmlFiles
	{
		/// <summary>
		/// The same vent params are passed for every type. "CPRLEANINGFEEDBACKLEVEL2" in capitals
		/// still maps to cprLeaningFeedbackLevel2, and an unknown type gives a plain MonitorEvent
		/// of type unknown.
		/// </summary>
		[Theory]
		[InlineData(false, "cprCompEvent", "CprCompressionEvent", MonitorEventType.cprCompEvent)]
		[InlineData(false, "cprSessionSummary", "SoloCprEvent", MonitorEventType.cprSessionSummary)]
		[InlineData(false, "cprPressSlowerRateLevel2Removed", "CprStatusEvent", MonitorEventType.cprPressSlowerRateLevel2Removed)]
		[InlineData(false, "CPRLEANINGFEEDBACKLEVEL2", "CprStatusEvent", MonitorEventType.cprLeaningFeedbackLevel2)]
		[InlineData(false, "badContact", "MonitorEvent", MonitorEventType.badContact)]
		[InlineData(false, "noSuchEvent", "MonitorEvent", MonitorEventType.unknown)]
		[InlineData(true, "powerCycleOff", "PowerCycleEvent", MonitorEventType.powerCycleOff)]
		[InlineData(true, "cprVentEvent", "MRxCprVentilationEvent", MonitorEventType.cprVentEvent)]
		[InlineData(true, "ecg12LeadAcquired", "TwelveLeadDataAcquiredEvent", MonitorEventType.ecg12LeadAcquired)]
		[InlineData(true, "cprPressFasterRateLevel2", "CprStatusEvent", MonitorEventType.cprPressFasterRateLevel2)]
		public void EventsDecodeToTheClassOfTheirType(bool mrx, string type, string class_name, MonitorEventType event_type)
		{
			IEventParser parser = mrx ? (IEventParser)new MRxEventParser() : new SoloEventParser();
			eventListEvt evt = new eventListEvt
				{
					type = type,
					time = 1234,
					param = new[]
						{
							new eventListEvtParam { type = "ventInflationTime", value = "1.5", unit = "percent" },
							new eventListEvtParam { type = "ventVolumeZ", value = "0.25", unit = "ohms" }
						}
				};

			// The timestamp is the recording start plus the evt's time in ms: 1234 gives Start
			// plus 1.234 s.
			IMonitorEvent ev = parser.DecodeEvent(Start, evt);

			Assert.Equal(class_name, ev.GetType().Name);
			Assert.Equal(event_type, ev.TypeOfEvent);
			Assert.Equal(Start.AddMilliseconds(1234), ev.Timestamp);
		}

		/// <summary>
		/// A trend is expected only for a known sign given in its own unit: hr in furlongs, energy
		/// and glucose give null.
		/// </summary>
		[Theory]
		[InlineData("hr", "bpm", "HeartRateTrending")]
		[InlineData("pr", "bpm", "PulseRateTrending")]
		[InlineData("spo2", "percent", "SpO2Trending")]
		[InlineData("etco2", "mmHg", "EtCO2Trending")]
		[InlineData("cpp", "mmHg", "CppTrending")]
		[InlineData("resp", "rpm", "RespiratoryRateTrending")]
		[InlineData("temp", "degC", "TemperatureTrending")]
		[InlineData("hr", "furlongs", null)]
		[InlineData("energy", "joules", null)]
		[InlineData("glucose", "mmHg", null)]
		public void VitalSignsBecomeTrendsOfTheirSign(string type, string unit, string class_name)
		{
			TYPEVitalSign vs = new TYPEVitalSign { type = type, time = 60000, value = 36.5m, unit = unit };

			ITrending trending = new MRxEventParser().DecodeVitalSign(Start, vs);

			Assert.Equal(class_name, trending == null ? null : trending.GetType().Name);
			if (trending != null)
			{
				Assert.Equal(60000, trending.Milliseconds);
				Assert.Equal(36.5m, trending.Value.DecimalValue);
				// The sign's type and unit come back as the same strings through ToString.
				Assert.Equal(type, trending.Value.TypeOfMeasurement.ToString());
				Assert.Equal(unit, ((Measurement)trending.Value).Unit.ToString());
			}
		}

		/// <summary>
		/// All acquisitions come before all deletions. A file acquired twice and deleted once ("A
		/// A", "A") is still packed, and a deletion of a file never acquired ("C") changes nothing.
		/// </summary>
		[Theory]
		[InlineData("A B", "B", "A")]
		[InlineData("A A", "A", "A")]
		[InlineData("A", "A", "")]
		[InlineData("A", "C", "A")]
		public void TwelveLeadFilesAcquiredAndNotDeletedArePacked(string acquired, string deleted, string packed)
		{
			// Every acquisition is at 1000 ms and every deletion at 2000 ms, each naming f.xml.
			string evts = string.Concat(acquired.Split(' ').Select(f => Evt("ecg12LeadAcquired", 1000, "fileName", f + ".xml")))
				+ string.Concat(deleted.Split(' ').Select(f => Evt("ecg12LeadDeleted", 2000, "fileName", f + ".xml")));
			// Both A.xml and B.xml exist in the recording, so only the events decide which of them
			// enter the archive.
			WriteRecording(Path.Combine(mDir, "mrx"), "LanmeBex MRx", "MRX-1", evts, "", "A.xml", "<a/>", "B.xml", "<b/>");
			LocalFileDataStore store = new LocalFileDataStore(Path.Combine(mDir, "store"));

			Assert.True(Assert.Single(CaseLoader.FerretForCases(mDir, 1)).Load(store, "c"));

			// RemoveEmptyEntries turns "" into no expected files. Index.xml, eventList.xml and
			// waveFormList.xml are filtered out by their names.
			Assert.Equal(packed.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(f => f + ".xml"),
				Members(Path.Combine(store.Path, "c.hic"), "").Where(m => !m.Contains("Index") && !m.Contains("List")));
		}

		/// <summary>
		/// A name differing only in case and outer spaces is still taken as MRx, while "LanmeBex
		/// MRx2" gives no candidate at all.
		/// </summary>
		[Theory]
		[InlineData(" lanmebex MRX ", "MRxIncidentCase")]
		[InlineData("CPR Meter", "SoloIncidentCase")]
		[InlineData("LanmeBex MRx2", null)]
		public void RecordingOfAnotherDeviceIsRefused(string device_name, string opened_as)
		{
			string recording = WriteRecording(Path.Combine(mDir, "rec"), device_name, "X-1", Evt("powerCycleOn", 0));
			CaseCandidateCollection found = CaseLoader.FerretForCases(mDir, 1);
			Assert.Equal(opened_as == null ? 0 : 1, found.Count);
			if (opened_as == null)
				return;

			LocalFileDataStore store = new LocalFileDataStore(Path.Combine(mDir, "store"));
			Assert.True(found[0].Load(store, "c"));
			string archive = Path.Combine(store.Path, "c.hic");

			Assert.Equal(opened_as, CaseLoader.LoadIncidentCase(archive).GetType().Name);
		}

		[Theory]
		[InlineData("no archive at all")]
		[InlineData("archive without index")]
		public void TsvFileWithoutRecordingIsNoCandidate(string kind)
		{
			// The .tsv file holds either only the header text, or a tar.gz of a folder without
			// Index.xml. That folder is deleted afterwards, so the .tsv file is the only thing
			// left to find.
			string tsv = Path.Combine(mDir, "upload.tsv");
			Directory.CreateDirectory(mDir);
			if (kind == "no archive at all")
			{
				File.WriteAllText(tsv, "ROUTE ward-3\n");
			}
			else
			{
				string other = Path.Combine(mDir, "other");
				Directory.CreateDirectory(other);
				File.WriteAllText(Path.Combine(other, "notes.txt"), "no index");
				WriteTsv(tsv, new byte[0], other);
				Directory.Delete(other, true);
			}

			Assert.Empty(CaseLoader.FerretForCases(mDir, 0));
		}
	}
}
