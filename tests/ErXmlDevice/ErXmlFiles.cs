/*
 * Writes small ErXml recordings and .tsv uploads for the device tests, and owns a temp folder,
 * mDir, that Dispose deletes. WriteRecording writes an Index.xml pointing to events/eventList.xml
 * and waveFormList.xml, with realStartTime equal to Start. Evt builds the evt elements put into
 * that list. WriteTsv prefixes a tar.gz of a folder with header bytes. Members lists the entries
 * of a zip archive, such as a loaded .hic.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using ICSharpCode.SharpZipLib.Tar;

namespace Zentevik.LanmeBex.DataSDK.Tests.ErXmlDevice
{
	/// <summary>
	/// Small ErXml recordings and .tsv files written for the tests, and a temporary folder.
	/// </summary>
	public abstract class ErXmlFiles : IDisposable
	{
		/// <summary>
		/// Equals the realStartTime written into every Index.xml, so tests can compare imported
		/// times with it.
		/// </summary>
		public static readonly DateTime Start = new DateTime(2021, 3, 4, 5, 6, 7);

		/// <summary>
		/// Guid-named, so each test class instance writes to its own folder.
		/// </summary>
		protected readonly string mDir = Path.Combine(Path.GetTempPath(), "erxml-dev-" + Guid.NewGuid().ToString("N"));

		public void Dispose()
		{
			if (Directory.Exists(mDir))
				Directory.Delete(mDir, true);
		}

		/// <summary>
		/// Writes dir/Index.xml naming events/eventList.xml (holding evts) and waveFormList.xml
		/// (holding wave_forms), and each further (name, content) file.
		/// </summary>
		public static string WriteRecording(string dir, string device_name, string case_id, string evts, string wave_forms = "", params string[] files)
		{
			Directory.CreateDirectory(Path.Combine(dir, "events"));
			// Model, serial number SN42 and software version B.06 are fixed; only the device name
			// and case id vary.
			File.WriteAllText(Path.Combine(dir, "Index.xml"), "<deviceData><deviceInfo><deviceName>" + device_name + "</deviceName><model>M3</model>"
				+ "<serialNumber>SN42</serialNumber><softwareVersion>B.06</softwareVersion></deviceInfo><use eventFile='events/eventList.xml' waveFormFile='waveFormList.xml'><id>" + case_id
				+ "</id><realStartTime>2021-03-04T05:06:07</realStartTime></use></deviceData>");
			File.WriteAllText(Path.Combine(dir, "events", "eventList.xml"), "<eventList>" + evts + "</eventList>");
			File.WriteAllText(Path.Combine(dir, "waveFormList.xml"), "<waveFormList>" + wave_forms + "</waveFormList>");
			// Takes files as (name, content) pairs; a trailing unpaired name is ignored. Each name
			// may contain subfolders, which are created first.
			for (int i = 0; i + 1 < files.Length; i += 2)
			{
				string path = Path.Combine(dir, files[i]);
				Directory.CreateDirectory(Path.GetDirectoryName(path));
				File.WriteAllText(path, files[i + 1]);
			}
			return dir;
		}

		public static string Evt(string type, int time, params string[] type_value_pairs)
		{
			StringBuilder evt = new StringBuilder("<evt type='" + type + "' time='" + time + "'>");
			// Takes the same pairing as type and value; no unit attribute is ever written.
			for (int i = 0; i + 1 < type_value_pairs.Length; i += 2)
				evt.Append("<param type='" + type_value_pairs[i] + "' value='" + type_value_pairs[i + 1] + "'/>");
			return evt.Append("</evt>").ToString();
		}

		/// <summary>
		/// Writes header and then a tar.gz archive of the files in dir into tsv_file.
		/// </summary>
		public static void WriteTsv(string tsv_file, byte[] header, string dir)
		{
			using (FileStream f = File.Create(tsv_file))
			{
				f.Write(header, 0, header.Length);
				// The true flag keeps f open when the gzip stream is closed, and f is closed by
				// the outer using; the header thus comes first, then the compressed tar.
				using (TarOutputStream tar = new TarOutputStream(new GZipStream(f, CompressionMode.Compress, true), Encoding.UTF8))
				{
					foreach (string file in Directory.GetFiles(dir, "*", SearchOption.AllDirectories))
					{
						byte[] data = File.ReadAllBytes(file);
						// The entry name is the path relative to dir, with '/' separators;
						// skipping dir.Length + 1 characters assumes dir has no trailing
						// separator.
						TarEntry entry = TarEntry.CreateTarEntry(file.Substring(dir.Length + 1).Replace(Path.DirectorySeparatorChar, '/'));
						entry.Size = data.Length;
						tar.PutNextEntry(entry);
						tar.Write(data, 0, data.Length);
						tar.CloseEntry();
					}
				}
			}
		}

		/// <summary>
		/// The names of the archive's members below folder, sorted.
		/// </summary>
		public static string[] Members(string archive, string folder)
		{
			// A prefix match: "" returns every entry, and "ecg12/" returns only that folder's
			// members.
			using (ZipArchive zip = new ZipArchive(File.OpenRead(archive)))
				return zip.Entries.Select(e => e.FullName).Where(n => n.StartsWith(folder)).OrderBy(n => n).ToArray();
		}
	}
}
