using System;
using System.IO;
using Zentevik.LanmeBex.DataSDK;
using Zentevik.LanmeBex.DataSDK.Impl;

namespace LanmeBexExample
{
	/// <summary>
	/// The SDK's one short example: each command is one job a caller of the library runs.
	/// </summary>
	internal static class Program
	{
		private static int Main(string[] args)
		{
			if (args.Length == 0)
				return Usage();

			switch (args[0])
			{
				case "find": return args.Length < 2 ? Usage() : Find(args[1], args.Length > 2 ? int.Parse(args[2]) : 1);
				case "import": return args.Length < 3 ? Usage() : Import(args[1], args[2]);
				case "open": return args.Length < 2 ? Usage() : Open(args[1]);
				case "export": return args.Length < 3 ? Usage() : Export(args[1], args[2]);
				case "convert": return args.Length < 3 ? Usage() : ConvertTo(args[1], args[2]);
				default:
					return Usage();
			}
		}

		/// <summary>
		/// Lists the recordings found in folder and depth levels of subfolders.
		/// </summary>
		private static int Find(string folder, int depth)
		{
			foreach (ICaseCandidate c in CaseLoader.FerretForCases(folder, depth))
			{
				Console.WriteLine("{0}\t{1}\t{2}\t{3}\t{4:yyyy-MM-dd HH:mm:ss}\t{5}", c.Source, c.CandidateId,
					Path.Combine(c.FolderPath, c.CaseFile ?? ""), c.DeviceInfo == null ? "" : c.DeviceInfo.Model, c.IncidentTimestamp,
					c.DeviceInfo == null ? "" : c.DeviceInfo.SerialNumber);
			}
			return 0;
		}

		/// <summary>
		/// Imports every recording found in folder into the store, each under its candidate id.
		/// </summary>
		private static int Import(string folder, string store_folder)
		{
			LocalFileDataStore store = new LocalFileDataStore(store_folder);
			int failed = 0;
			foreach (ICaseCandidate c in CaseLoader.FerretForCases(folder, 1))
			{
				try
				{
					if (c.Load(store, c.CandidateId))
					{
						Console.WriteLine(Path.Combine(store.Path, c.CandidateId + LocalFileDataStore.FILE_EXT));
						continue;
					}
					Console.Error.WriteLine("{0} {1}: not imported", c.Source, c.CandidateId);
				}
				catch (Exception e)
				{
					Console.Error.WriteLine("{0} {1}: {2}", c.Source, c.CandidateId, e.Message);
				}
				failed++;
			}
			return failed == 0 ? 0 : 1;
		}

		/// <summary>
		/// Prints a stored case: device, start time, events, ECG segments and trends.
		/// </summary>
		private static int Open(string archive)
		{
			IIncidentCase c = CaseLoader.LoadIncidentCase(archive);
			if (c == null)
			{
				Console.Error.WriteLine("{0}: no device loader accepts it", archive);
				return 1;
			}
			IDeviceInfo d = c.DeviceInfo;
			Console.WriteLine("case {0}: {1} model {2} serial {3} hardware {4} software {5} language {6}", c.IncidentCaseId,
				d.DeviceName, d.Model, d.SerialNumber, d.HardwareVersion, d.SoftwareVersion, d.Language);
			Console.WriteLine("start {0:yyyy-MM-dd HH:mm:ss.fff} ({1})", c.StartTime, c.StartTimeType);
			Console.WriteLine("events: {0}", c.Events.Count);
			foreach (IMonitorEvent e in c.Events)
			{
				Console.WriteLine("  {0,9} ms  {1}", e.Milliseconds, e.Caption);
			}
			Console.WriteLine("segments: {0}", c.ECGDataSegments.Count);
			foreach (IECGDataSegment s in c.ECGDataSegments)
			{
				int[] samples;
				int n = s.GetData(0, ECGDataSegment.SampleDelta(s.EndTime - s.StartTime, s.SampleRate) + s.SampleRate, out samples);
				Console.WriteLine("  channel {0} lead {1} start {2} ms  {3} samples at {4} Hz", s.ChannelID, s.LeadID, s.StartTime, n, s.SampleRate);
			}
			Console.WriteLine("trends: {0}", c.Trendings.Count);
			foreach (ITrending t in c.Trendings)
			{
				Console.WriteLine("  {0,9} ms  {1} {2} {3}", t.Milliseconds, t.Value.TypeOfMeasurement, t.Value.DecimalValue, t.Value.Unit);
			}
			Console.WriteLine("audio segments: {0}", c.AudioSegments.Count);
			return 0;
		}

		/// <summary>
		/// Opens a stored case and writes it into folder as ErXml.
		/// </summary>
		private static int Export(string archive, string folder)
		{
			IIncidentCase c = CaseLoader.LoadIncidentCase(archive);
			if (c == null)
			{
				Console.Error.WriteLine("{0}: no device loader accepts it", archive);
				return 1;
			}
			Zentevik.LanmeBex.DataSDK.ErXml.ErXmlExporter.Export(c, folder);
			Console.WriteLine("case {0}: {1} events, {2} segments written to {3}", c.IncidentCaseId, c.Events.Count, c.ECGDataSegments.Count, folder);
			return 0;
		}

		/// <summary>
		/// Converts an encrypted 12-lead file to a Rosetta file and prints the converter's error
		/// code (0 when converted).
		/// </summary>
		private static int ConvertTo(string source, string destination)
		{
			int code = new WelriTra.ZentevikRosettaConverter().ConvertZentevikEncrypted12Lead(source, destination);
			Console.WriteLine("error code {0}", code);
			return code;
		}

		private static int Usage()
		{
			Console.Error.WriteLine("usage: LanmeBexExample.exe <command> [arguments]");
			return 2;
		}
	}
}
