/*
 * Checks the decoding rules that HS1 finding and importing rest on. It covers the header layout
 * and its round trip, the minimum data length of each record type, how event times and the epoch
 * are derived, shock energy looked up from impedance, and that files of another device family
 * yield no case. Decode feeds the concatenated records to a parser as one stream.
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
	/// The rules that finding, importing and opening HS1 recordings rest on: record layouts, times,
	/// energies and the device family.
	/// </summary>
	public class HS1RuleTests
	{
		private static MonitorEventCollection Decode(HS1Event parser, params byte[][] records)
		{
			return parser.DecodeEvents(new MemoryStream(Cat(records)));
		}

		[Fact]
		public void HeaderFieldsAreFixedWidthAsciiEndingAtNul()
		{
			// A use record id of 0x01020304 shows the byte order of the 32-bit field.
			byte[] bytes = Header("d23", 0x01020304);
			int offset = 0;
			FileHeader header = new FileHeader(bytes, ref offset);
			MemoryStream written = new MemoryStream();
			header.Serialize(written);

			// Reading advances offset past the 36-byte header.
			Assert.Equal(new object[] { "d23", Serial, 0x01020304u, 36 }, new object[] { header.FileId, header.SerialNum, header.UseRecordId, offset });
			// Serializing the parsed header gives back the same bytes.
			Assert.Equal(bytes, written.ToArray());
			// A buffer one byte short of a record header is refused.
			Assert.Throws<DeserializationException>(() => new RecordHeader(new byte[RecordHeader.SIZE - 1], ref offset));
		}

		/// <summary>
		/// Each row gives the shortest data length that the op code's layout accepts.
		/// </summary>
		[Theory]
		[InlineData((int)CdrSystemEventType.CDR_EVENT_MODE, 4)]
		[InlineData((int)CdrSystemEventType.CDR_EVENT_BUTTON, 4)]
		[InlineData((int)CdrSystemEventType.CDR_EVENT_CARTRIDGE, 4)]
		[InlineData((int)CdrSystemEventType.CDR_EVENT_PAD_CONNECTOR, 4)]
		[InlineData((int)CdrSystemEventType.CDR_EVENT_PSM_DECISION, 10)]
		[InlineData((int)CdrSystemEventType.CDR_EVENT_CHARGER_STATE, 6)]
		[InlineData((int)CdrSystemEventType.CDR_EVENT_CHARGER_ERROR, 12)]
		[InlineData((int)CdrSystemEventType.CDR_EVENT_SHOCK_INITIATED, 6)]
		[InlineData((int)CdrSystemEventType.CDR_EVENT_SHOCK_STATUS, 10)]
		[InlineData((int)CdrSystemEventType.CDR_EVENT_START_PATIENT_DATA_RECORDING, 12)]
		[InlineData((int)CdrSystemEventType.CDR_EVENT_TRAINING, 5)]
		[InlineData((int)CdrSystemEventType.CDR_EVENT_RETRIEVE, 20)]
		public void RecordTooShortForItsLayoutIsLeftOutAndTheRestDecoded(int op_code, int length)
		{
			CdrSystemEventType op = (CdrSystemEventType)op_code;
			// At full length the record decodes next to power on, except a retrieve record, which
			// adds no event.
			MonitorEventCollection full = Decode(new HS1Event(false), PowerOn(100), Record(op, 101, new byte[length]));
			// One byte short, the record is dropped while the following button still decodes. The
			// last button, cut to 10 of its 12 bytes, is dropped too.
			MonitorEventCollection cut = Decode(new HS1Event(false), PowerOn(100), Record(op, 101, new byte[length - 1]), Button(102), Button(103).Take(10).ToArray());

			Assert.Equal(op == CdrSystemEventType.CDR_EVENT_RETRIEVE ? 1 : 2, full.Count);
			Assert.Equal(new[] { MonitorEventType.powerCycleOn, MonitorEventType.buttonPressInfo }, cut.Select(e => e.TypeOfEvent).ToArray());
		}

		[Fact]
		public void EventsAreTimedFromPowerOnAndTheEpochFromTheRetrieveRecord()
		{
			DateTime retrieved = new DateTime(2024, 4, 9, 12, 0, 10, DateTimeKind.Utc);
			HS1Event parser = new HS1Event(false);

			MonitorEventCollection events = Decode(parser, PowerOn(1000), Button(1003), Psm(1003, HS1EventTypes.EVENT_PSM_LOW_IMPEDANCE, 2500),
				Shock(1010, 10250, 7700), Retrieve(1010, retrieved));

			// The button at 1003 s is 3000 ms after power on at 1000 s. The PSM and shock records
			// carry their own millisecond fields.
			Assert.Equal(new[] { 0, 3000, 2500, 10250 }, events.Select(e => e.Milliseconds));
			// The retrieve record at 1010 s places power on 10 s before its UTC time, in local
			// time.
			Assert.Equal(retrieved.ToLocalTime().AddSeconds(-10), parser.Epoch);
			Assert.Equal(parser.Epoch.AddMilliseconds(3000), events[1].Timestamp);
		}

		[Fact]
		public void CodEventsAreTimedFromTheFirstRecordAndHaveNoEpoch()
		{
			HS1Event parser = new HS1EventParserCod(false);

			MonitorEventCollection events = Decode(parser, Button(500), Button(503), PowerOn(504), Button(505));

			// The first record at 500 s gets 0 and the button at 503 s gets 3000. Power on
			// restarts the count at 0, so the button at 505 s gets 1000.
			Assert.Equal(new[] { 0, 3000, 0, 1000 }, events.Select(e => e.Milliseconds));
			Assert.True(IncidentCase.TimeIsInvalid(parser.Epoch));
			Assert.False(events[0].TimestampIsValid);
		}

		[Theory]
		[InlineData(false, false, 7700, 156.2)]  // 7700 / 77 - 10 = 90 ohms, between 75 and 100
		[InlineData(false, true, 7700, 52.6)]    // 20 ohms less for a child: 70
		[InlineData(false, false, 1000, 128)]    // 2 ohms: below the table, its first value
		[InlineData(false, false, 23100, 158)]   // 290 ohms: above the table, its last value
		[InlineData(false, false, 0, 0)]         // no impedance: no energy
		[InlineData(true, true, 7700, 51.6)]
		[InlineData(true, false, 770, 128)]      // 0 ohms: FRx still looks the energy up
		public void ShockEnergyIsLookedUpFromPatientImpedance(bool frx, bool pediatric, int impedance, double joules)
		{
			// The frx flag decides whether the shock is an FRxShockEvent.
			HS1Event parser = new HS1Event(frx);
			byte[] cartridge = Record(CdrSystemEventType.CDR_EVENT_CARTRIDGE, 1, U16((int)HS1EventTypes.EVENT_CARTRIDGE_DETECTED),
				U16((int)(pediatric ? CartridgeType.CARTRIDGE_PED : CartridgeType.CARTRIDGE_ADULT)));

			// The cartridge record before the shock sets adult or pediatric pads.
			IShockEvent shock = (IShockEvent)Decode(parser, cartridge, Shock(2, 1000, impedance)).Last();

			Assert.Equal((decimal)joules, shock.Energy.DecimalValue);
			Assert.Equal(frx, shock is FRxShockEvent);
		}

		[Theory]
		[InlineData("d23")]
		[InlineData("pud")]
		public void RecordingOfAnotherDeviceFamilyIsNotFound(string kind)
		{
			// Each run writes into its own folder, which is deleted in finally.
			string dir = Path.Combine(Path.GetTempPath(), "hs1-other-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			try
			{
				if (kind == "d23")
				{
					// A full patient case whose device info names FR2.
					WritePatientCase(dir, "other", "FR2", DateTime.UtcNow);
				}
				else
				{
					// A bare .d23 header with a .pud naming FR2 and a .tim file, the same set of
					// files the COD case uses.
					File.WriteAllBytes(Path.Combine(dir, "other.d23"), Header("d23"));
					File.WriteAllBytes(Path.Combine(dir, "other.pud"), Cat(Ascii("FR2", 20), Ascii(Serial, 20), new byte[120]));
					File.WriteAllText(Path.Combine(dir, "other.tim"), "20240409120000");
				}

				Assert.Empty(CaseLoader.FerretForCases(dir, 0));
			}
			finally
			{
				Directory.Delete(dir, true);
			}
		}
	}
}
