using System;
using System.IO;
using System.Linq;
using System.Text;
using Zentevik.LanmeBex.DataSDK.FR2;
using Xunit;
using Zentevik.LanmeBex.DataSDK.Impl;

namespace Zentevik.LanmeBex.DataSDK.Tests.FR2
{
	/// <summary>
	/// Builds the records and files of small FR2 recordings, and imports and opens them as a
	/// caller does.
	/// </summary>
	internal static class FR2Recording
	{
		public static readonly DateTime PowerOn = new DateTime(2024, 5, 6, 10, 0, 0);

		public static byte[] Record(byte code, int edbt)
		{
			byte[] r = new byte[FR2Event.RecordLength];
			r[0] = code;
			return Put(r, 1, edbt, 3);
		}

		/// <summary>value big-endian in size bytes at offset.</summary>
		public static byte[] Put(byte[] r, int offset, int value, int size)
		{
			for (int i = 0; i < size; i++)
				r[offset + i] = (byte)(value >> (8 * (size - 1 - i)));
			return r;
		}

		private static byte[] PutDate(byte[] r, int offset, DateTime t)
		{
			int[] f = { t.Hour, t.Minute, t.Second, t.Day, t.Month, t.Year - 1900 };
			for (int i = 0; i < f.Length; i++)
				Put(r, offset + 2 * i, f[i], 2);
			return r;
		}

		public static byte[] NewUse(int edbt0, int loop, DateTime on)
		{
			return PutDate(Put(Record(FR2Event.NewUse, edbt0), 8, loop, 4), 12, on);
		}

		public static byte[] ContinuedUse(int edbt0, int loop, DateTime on, int ecg_sector)
		{
			return Put(PutDate(Put(Record(FR2Event.ContinuedUse, edbt0), 6, loop, 4), 10, on), 22, ecg_sector, 2);
		}

		public static byte[] Shock(int edbt, int v)
		{
			return Put(Record(FR2Event.Shock, edbt), 6, v, 2);
		}

		public static MonitorEventCollection Decode(bool pediatric, params byte[][] records)
		{
			return new FR2Event(pediatric).DecodeEvents(new MemoryStream(records.SelectMany(r => r).ToArray()));
		}

		/// <summary>
		/// Writes rec.s01 (model, incident 7, PowerOn), rec.d23 with the records, rec.d06 and
		/// rec.d10 into a new folder under the temp folder, and returns the folder.
		/// </summary>
		public static string Write(string model, byte[] ecg, byte[] audio, params byte[][] records)
		{
			string dir = Path.Combine(Path.GetTempPath(), "fr2-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			MemoryStream s01 = new MemoryStream();
			s01.Write(new byte[16], 0, 16);
			Tag(s01, 25, (byte)(PowerOn.Year % 256), (byte)(PowerOn.Year / 256), (byte)PowerOn.Month, (byte)PowerOn.Day);
			Tag(s01, 26, (byte)PowerOn.Hour, (byte)PowerOn.Minute, (byte)PowerOn.Second);
			Tag(s01, 200, Encoding.ASCII.GetBytes("7"));
			byte[] device = new byte[15].Concat(Encoding.ASCII.GetBytes("SN42\0" + model)).ToArray();
			Encoding.ASCII.GetBytes("123").CopyTo(device, 0);
			Tag(s01, 210, device);
			Tag(s01, 255);
			File.WriteAllBytes(Path.Combine(dir, "rec.s01"), s01.ToArray());
			File.WriteAllBytes(Path.Combine(dir, "rec.d23"), records.SelectMany(r => r).ToArray());
			File.WriteAllBytes(Path.Combine(dir, "rec.d06"), ecg);
			File.WriteAllBytes(Path.Combine(dir, "rec.d10"), audio);
			return dir;
		}

		private static void Tag(Stream s, byte tag, params byte[] data)
		{
			s.WriteByte(tag);
			s.WriteByte((byte)data.Length);
			s.WriteByte(0);
			s.Write(data, 0, data.Length);
		}

		/// <summary>
		/// Finds the recording in dir, imports it into a store beside it and opens the archive.
		/// </summary>
		public static IIncidentCase Open(string dir, bool? pediatric = null)
		{
			CaseCandidateCollection found = CaseLoader.FerretForCases(dir, 0);
			Assert.Single(found);
			if (pediatric != null)
				((IFR2CaseCandidate)found[0]).WithPediatricPads = pediatric.Value;
			string store = dir + "-store";
			Directory.CreateDirectory(store);
			Assert.True(found[0].Load(new LocalFileDataStore(store), "case1"));
			return CaseLoader.LoadIncidentCase(Path.Combine(store, "case1" + LocalFileDataStore.FILE_EXT));
		}
	}
}
