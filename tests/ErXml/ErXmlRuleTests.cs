/*
 * Checks single rules of ErXml export and reading in memory, without recordings on disk except for
 * the exported waveform. WriteAndRead lets an event's Serialize fill an Evt, writes it with
 * XmlSerializer and reads it back with Deserializer, so assertions see what a reader sees.
 * OneSegmentCase and Segment give the exporter a case with one in-memory ECG segment. The
 * remaining tests cover pass-through params, the waveform entry and .dat file, and when a param
 * becomes a Measurement.
 */
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Xunit;
using Zentevik.LanmeBex.DataSDK.ErXml;
using Zentevik.LanmeBex.DataSDK.Impl;

namespace Zentevik.LanmeBex.DataSDK.Tests.ErXml
{
	public class ErXmlRuleTests
	{
		/// <summary>
		/// A case of one big-endian segment of lead 21, "Left Arm".
		/// </summary>
		private class OneSegmentCase : IncidentCase
		{
			/// <summary>
			/// SubDataStream returns null, so the segment list from loadECGDataSegments and the
			/// segment's own DataStream are the only data the case supplies.
			/// </summary>
			public OneSegmentCase() : base("case.zip")
			{
				mDeviceInfo = new DeviceInfo();
			}

			public override Stream SubDataStream(string member_name) { return null; }
			public override long SubDataStreamLength(string member_name) { return -1; }
			/// <summary>
			/// Returns the same instance rather than a copy.
			/// </summary>
			public override IncidentCase IntelligentClone() { return this; }

			protected override ECGDataSegmentCollection loadECGDataSegments()
			{
				return new ECGDataSegmentCollection { new Segment(this) };
			}
		}

		private class Segment : ECGDataSegment
		{
			/// <summary>
			/// Six bytes are three 16-bit samples; the exported .dat file must match them byte for
			/// byte, so nothing is reordered.
			/// </summary>
			public static readonly byte[] Stored = { 0x01, 0x02, 0xFF, 0xFE, 0x00, 0x05 };

			public Segment(IncidentCase incident_case) : base(incident_case)
			{
				mBigEndian = true;
				mBitsPerSample = 16;
				mNSamples = 3;
				mLeadID = 21;
				mSegmentID = 4;
				mStartTime = 1000;
				mSampleRate = 250;
			}

			/// <summary>
			/// Each read gets a new MemoryStream starting at position 0, so repeated reads see all
			/// six bytes.
			/// </summary>
			protected override Stream DataStream { get { return new MemoryStream(Stored); } }
		}

		private class BP3 : IBP3
		{
			public override string ToString() { return "120/80/93"; }
		}

		/// <summary>
		/// The evt that the event's Serialize builds, written into an eventList and read back.
		/// </summary>
		private static eventListEvt WriteAndRead(MonitorEvent ev)
		{
			// Evt wraps the event; Serialize adds its params, and Element is what gets written.
			Evt evt = new Evt(ev);
			ev.Serialize(evt);
			MemoryStream s = new MemoryStream();
			new XmlSerializer(typeof(eventList)).Serialize(s, new eventList { evt = new[] { evt.Element } });
			// Rewinds the stream before reading, since serializing left it at the end.
			s.Position = 0;
			return Deserializer.Deserialize<eventList>(s).evt.Single();
		}

		private static string[] Params(eventListEvt evt)
		{
			// Renders each param as "type=value unit"; a param without unit ends in a space, as in
			// "shockIndex=2 ".
			return evt.param.Select(p => p.type + "=" + p.value + " " + p.unit).ToArray();
		}

		[Fact]
		public void ShockWritesMeasurementsWithUnitsAndNamedValues()
		{
			ShockEvent shock = new ShockEvent(MonitorEventType.Shock, 2,
				new Measurement(75, MeasurementUnit.ohms, MeasurementType.ptImpedance),
				new Measurement(150.5m, MeasurementUnit.joules, MeasurementType.energy), true);

			eventListEvt evt = WriteAndRead(shock);

			Assert.Equal("Shock", evt.type);
			// Energy comes before impedance although the constructor takes impedance first; the
			// true flag shows up as mode=AED.
			Assert.Equal(new[] { "energy=150.5 joules", "ptImpedance=75 ohms", "shockIndex=2 ", "mode=AED " }, Params(evt));
		}

		[Fact]
		public void FlagIsATypeWithoutValue()
		{
			eventListEvt evt = WriteAndRead(new PatientAgeTypeEvent(true));

			Assert.Equal("patientAgeType", evt.type);
			Assert.Equal("ptPediatric", evt.param.Single().type);
			// A flag is written as a param that has a type and no value.
			Assert.Null(evt.param.Single().value);
		}

		[Fact]
		public void Bp3IsWrittenAsItsText()
		{
			DefibEvent defib = new DefibEvent(MonitorEventType.hrHighAlarm);
			defib.Add(new BP3());

			Assert.Equal(new[] { "bp3=120/80/93 " }, Params(WriteAndRead(defib)));
		}

		[Fact]
		public void PassThroughWritesTheParamsLeftAfterRemoval()
		{
			eventListEvt read = new eventListEvt
				{
					param = new[]
						{
							new eventListEvtParam { type = "ventInflationTime", value = "1.2" },
							new eventListEvtParam { type = "rate", value = "10" },
							new eventListEvtParam { type = "ventVolumeZ", value = "3" },
						}
				};
			SerializationPassThruEventParams pass_thru = new SerializationPassThruEventParams();
			pass_thru.Add(read.param);
			// Removes the param of that measurement type; the other params keep their order.
			pass_thru.Remove(MeasurementType.ventInflationTime);
			Evt evt = new Evt(new MonitorEvent(MonitorEventType.cprVentEvent));

			evt.Add(pass_thru);

			Assert.Equal(new[] { "rate", "ventVolumeZ" }, evt.Element.param.Select(p => p.type).ToArray());
		}

		[Fact]
		public void ExportListsASegmentUnderTheLeadNameThatMapsBackToItsIdWithItsSamplesInItsByteOrder()
		{
			// Random temp folder, deleted in the finally block.
			string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			try
			{
				ErXmlExporter.Export(new OneSegmentCase(), folder);

				waveFormListWaveForm wf;
				using (Stream s = File.OpenRead(Path.Combine(folder, ErXmlExporter.WaveFormFileName)))
				{
					wf = Deserializer.Deserialize<waveFormList>(s).waveForm.Single();
				}
				// The lead name written for lead 21 maps back to 21 through ECGLeadLUT.
				Assert.Equal(21, ECGLeadLUT.Lookup(wf.lead));
				// The file name contains the segment id 4, lead 21 and start time 1000 set in
				// Segment.
				Assert.Equal("0-4-21-1000.dat", wf.file);
				Assert.True(wf.bigEndian);
				Assert.Equal(3, wf.samples);
				Assert.Equal(Segment.Stored, File.ReadAllBytes(Path.Combine(folder, wf.file)));
			}
			finally
			{
				Directory.Delete(folder, true);
			}
		}

		[Theory]
		[InlineData("ventVolumeZ", "1.5", "ohms", 1.5)]
		[InlineData("ventVolumeZ", "1.5", "ml", null)]
		[InlineData("ventVolumeZ", "x", "ohms", null)]
		[InlineData("energy", "1.5", "ohms", null)]
		public void MeasurementParamNeedsItsTypeADecimalAndAKnownUnit(string type, string value, string unit, double? expected)
		{
			// The param becomes a Measurement only when its type is the one asked for, its value
			// parses as a decimal and its unit is accepted. With unit ml, value "x" or type
			// energy, the result is null.
			eventListEvt evt = new eventListEvt { param = new[] { new eventListEvtParam { type = type, value = value, unit = unit } } };

			Measurement m = evt.GetMRxMeasurementParam(MeasurementType.ventVolumeZ);

			Assert.Equal(expected, m == null ? (double?)null : (double)m.DecimalValue);
		}
	}
}
