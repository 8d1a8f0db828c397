using System;
using System.IO;
using System.Linq;
using System.Text;
using Zentevik.LanmeBex.DataSDK.HS1;

namespace Zentevik.LanmeBex.DataSDK.Tests.HS1
{
	/// <summary>
	/// Builds HS1-family files byte by byte, big-endian unless said otherwise.
	/// </summary>
	internal static class HS1Files
	{
		public const string Serial = "A05C-00123";

		public static byte[] U16(int v) { return new[] { (byte)(v >> 8), (byte)v }; }
		public static byte[] U32(long v) { return new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v }; }
		public static byte[] Cat(params byte[][] parts) { return parts.SelectMany(p => p).ToArray(); }

		public static byte[] Ascii(string s, int width)
		{
			byte[] b = new byte[width];
			Encoding.ASCII.GetBytes(s, 0, s.Length, b, 0);
			return b;
		}

		/// <summary>36 bytes: version, file id, client id, use record id, sequence number, serial.</summary>
		public static byte[] Header(string file_id, uint use_record = 7)
		{
			return Cat(Ascii("05.42", 5), Ascii(file_id, 3), Ascii("CR", 2), U32(use_record), U16(1), Ascii(Serial, 20));
		}

		/// <summary>Six 29-byte fields.</summary>
		public static byte[] DeviceInfo(string device_id)
		{
			return Cat(Ascii(device_id, 29), Ascii("M5066A", 29), Ascii(Serial, 29), Ascii("B", 29), Ascii("1.2", 29), Ascii("English", 29));
		}

		public static byte[] Record(CdrSystemEventType op, uint elapsed, params byte[][] data)
		{
			byte[] d = Cat(data);
			return Cat(U16((int)op), U32(elapsed), U16(d.Length), d);
		}

		public static byte[] PowerOn(uint elapsed)
		{
			return Record(CdrSystemEventType.CDR_EVENT_MODE, elapsed, U16((int)HS1_ModeDecision.ModeType.MODE_INIT), U16(1));
		}

		public static byte[] Button(uint elapsed)
		{
			return Record(CdrSystemEventType.CDR_EVENT_BUTTON, elapsed, U16((int)HS1EventTypes.EVENT_BUTTON_PRESS), U16((int)HS1_ButtonDecision.HS1ButtonName.BUTTON_BLUE));
		}

		public static byte[] StartRecording(uint elapsed, int msec, uint use_count)
		{
			return Record(CdrSystemEventType.CDR_EVENT_START_PATIENT_DATA_RECORDING, elapsed, U32(1), U32(msec), U32(use_count));
		}

		public static byte[] Psm(uint elapsed, HS1EventTypes name, int msec)
		{
			return Record(CdrSystemEventType.CDR_EVENT_PSM_DECISION, elapsed, U16((int)name), U32(msec), U16(0), U16(0));
		}

		public static byte[] Shock(uint elapsed, int msec, int impedance)
		{
			return Record(CdrSystemEventType.CDR_EVENT_SHOCK_STATUS, elapsed, U16((int)HS1EventTypes.EVENT_SHOCK_DELIVERED), U16(0), U16(impedance), U32(msec));
		}

		/// <summary>Retrieve record: 2 bytes padding, date Zyyddd and time HHmmss of 7 bytes each, 4 unused.</summary>
		public static byte[] Retrieve(uint elapsed, DateTime utc)
		{
			return Record(CdrSystemEventType.CDR_EVENT_RETRIEVE, elapsed, new byte[2],
				Ascii(string.Format("Z{0:yy}{1:000}", utc, utc.DayOfYear), 7), Ascii(utc.ToString("HHmmss"), 7), new byte[4]);
		}

		/// <summary>One patient use: power on at 1000 s, adult cartridge, recording from 2000 ms, Z range
		/// Mid at 3000 ms and Hi at 4000 ms, a shock at 5250 ms into 7700 (90 ohms), retrieved at 1010 s.</summary>
		public static byte[] UseRecords(uint use_count, DateTime retrieved_utc)
		{
			return Cat(PowerOn(1000),
				Record(CdrSystemEventType.CDR_EVENT_CARTRIDGE, 1001, U16((int)HS1EventTypes.EVENT_CARTRIDGE_DETECTED), U16((int)CartridgeType.CARTRIDGE_ADULT)),
				StartRecording(1002, 2000, use_count),
				Psm(1003, HS1EventTypes.EVENT_PSM_ZRANGE_MID, 3000),
				Psm(1004, HS1EventTypes.EVENT_PSM_ZRANGE_HI, 4000),
				Shock(1005, 5250, 7700),
				Retrieve(1010, retrieved_utc));
		}

		/// <summary>Lead data file: header, type and skipped byte, start ms, 16-bit samples.</summary>
		public static byte[] Lead(string file_id, int start_ms, short[] samples, bool big_endian = true)
		{
			Func<int, byte[]> s16 = v => big_endian ? U16(v) : U16(v).Reverse().ToArray();
			Func<long, byte[]> s32 = v => big_endian ? U32(v) : U32(v).Reverse().ToArray();
			return Cat(Header(file_id), new byte[2], s32(start_ms), Cat(samples.Select(v => s16(v)).ToArray()));
		}

		public static short[] Samples(int n, int step)
		{
			return Enumerable.Range(0, n).Select(i => (short)(i % 2 == 0 ? step : -step)).ToArray();
		}

		/// <summary>A .d23 case named name in dir with its .d06 (ECG from 2000 ms), .d30 and .d07 (Z from 1000 ms, 50 s).</summary>
		public static void WritePatientCase(string dir, string name, string device_id, DateTime retrieved_utc)
		{
			File.WriteAllBytes(Path.Combine(dir, name + ".d23"), Cat(Header("d23"), DeviceInfo(device_id), U32(0), UseRecords(0, retrieved_utc)));
			File.WriteAllBytes(Path.Combine(dir, name + ".d06"), Lead("d06", 2000, Samples(400, 3)));
			File.WriteAllBytes(Path.Combine(dir, name + ".d30"), Lead("d30", 2000, Samples(100, 1)));
			File.WriteAllBytes(Path.Combine(dir, name + ".d07"), Lead("d07", 1000, Samples(500, 100)));
		}
	}
}
