using System;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;
using Zentevik.LanmeBex.DataSDK.Impl;

namespace Zentevik.LanmeBex.DataSDK.Tests.XL
{
	/// <summary>
	/// Writes small XL recordings: SCPLite files of a 16-byte section header and their fields.
	/// </summary>
	internal sealed class XLFiles : IDisposable
	{
		public readonly string Dir = Path.Combine(Path.GetTempPath(), "xl-" + Guid.NewGuid().ToString("N"));

		public XLFiles()
		{
			Directory.CreateDirectory(Dir);
		}

		public void Dispose()
		{
			Directory.Delete(Dir, true);
		}

		private static byte[] Cat(params byte[][] parts)
		{
			return parts.SelectMany(p => p).ToArray();
		}

		private static byte[] BE(int v, int n)
		{
			return Enumerable.Range(0, n).Select(i => (byte)(v >> (8 * (n - 1 - i)))).ToArray();
		}

		/// <summary>
		/// An incident information tag: id, little-endian length, data.
		/// </summary>
		public static byte[] Tag(byte tag, byte[] data)
		{
			return Cat(new byte[] { tag, (byte)data.Length, 0 }, data);
		}

		/// <summary>
		/// Incident information of incident 7 of device SN1, 2019-03-04 05:06:07.
		/// </summary>
		public static byte[] IncidentInformation(string model, bool with_time = true)
		{
			byte[] device = Cat(new byte[] { 1, 2, 3, 4, 0, 2, 0 }, new byte[8], Encoding.ASCII.GetBytes("SN1\0" + model));
			return Cat(new byte[16], Tag(25, new byte[] { 0xE3, 0x07, 3, 4 }), with_time ? Tag(26, new byte[] { 5, 6, 7 }) : new byte[0],
				Tag(200, Encoding.ASCII.GetBytes("7")), Tag(210, device), Tag(255, new byte[0]));
		}

		/// <summary>
		/// An event record: big-endian length, id, flags, time, data.
		/// </summary>
		public static byte[] Event(int id, int msec, params byte[] data)
		{
			return Cat(BE(8 + data.Length, 2), BE(id, 2), new byte[2], BE(msec, 4), data);
		}

		/// <summary>
		/// A start of segment: data type (0 ECG, 1 PCI), lead and byte position.
		/// </summary>
		public static byte[] Sos(int msec, byte data_type, int lead, int position)
		{
			return Event(0, msec, Cat(new byte[] { data_type }, BE(lead, 2), BE(position, 4)));
		}

		public static byte[] Shock(int msec, int energy, int impedance)
		{
			return Event(1, msec, Cat(new byte[] { 0, 1, 0, 0 }, BE(energy, 2), BE(impedance, 2), new byte[3]));
		}

		public static byte[] Samples(params short[] samples)
		{
			return Cat(new byte[16], Cat(samples.Select(s => BE(s, 2)).ToArray()));
		}

		/// <summary>
		/// Writes name.s01, name.d06 (ECG) and name.d23 (events), and with an index name.s00.
		/// </summary>
		public void Write(string name, string model, bool with_index, byte[] ecg, params byte[][] events)
		{
			File.WriteAllBytes(Path.Combine(Dir, name + ".s01"), IncidentInformation(model));
			if (ecg != null) File.WriteAllBytes(Path.Combine(Dir, name + ".d06"), ecg);
			File.WriteAllBytes(Path.Combine(Dir, name + ".d23"), Cat(new byte[16], Cat(events)));
			if (with_index)
			{
				File.WriteAllBytes(Path.Combine(Dir, name + ".s00"), Cat(new byte[16],
					IndexField(1, name + ".s01"), IndexField(806, name + ".d06"), IndexField(823, name + ".d23")));
			}
		}

		private static byte[] IndexField(int record_type, string file)
		{
			return Cat(new byte[] { 1 }, BE(file.Length + 2, 2), BE(record_type, 2), Encoding.ASCII.GetBytes(file));
		}

		/// <summary>
		/// Finds the recordings of the folder, imports the one XL candidate under its id (a second
		/// import fails) and opens it; null when the import is refused.
		/// </summary>
		public IIncidentCase ImportAndOpen()
		{
			CaseCandidateCollection found = CaseLoader.FerretForCases(Dir, 0);
			ICaseCandidate candidate = found.Single(c => c.Source == "XL");
			LocalFileDataStore store = new LocalFileDataStore(Path.Combine(Dir, "store"));
			if (!candidate.Load(store, candidate.CandidateId))
			{
				return null;
			}
			Assert.Throws<AlreadyExistException>(() => candidate.Load(store, candidate.CandidateId));
			return CaseLoader.LoadIncidentCase(Path.Combine(store.Path, candidate.CandidateId + LocalFileDataStore.FILE_EXT));
		}
	}
}
