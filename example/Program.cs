using System;
using System.IO;
using Zentevik.LanmeBex.DataSDK;
using Zentevik.LanmeBex.DataSDK.Impl;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using Zentevik.LanmeBex.DataSDK.ECGRendering;
using Zentevik.LanmeBex.DataSDK.HS1;

namespace LanmeBexExample
{
	/// <summary>
	/// The SDK's one short example: each command calls the library as a program that uses it does.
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
				case "convert": return args.Length < 3 ? Usage() : ConvertTo(args[1], args[2]);
				case "config-get": return ConfigGet(args);
				case "config-set": return ConfigSet(args);
				case "export": return args.Length < 3 ? Usage() : Export(args[1], args[2]);
				case "audio": return args.Length < 2 ? Usage() : Audio(args[1]);
				case "strip": return args.Length < 4 ? Usage() : Strip(args[1], int.Parse(args[2]), args[3]);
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
		/// The stored case in archive, or null after saying that no device loader accepts it.
		/// </summary>
		private static IIncidentCase OpenCase(string archive)
		{
			IIncidentCase c = CaseLoader.LoadIncidentCase(archive);
			if (c == null)
				Console.Error.WriteLine("{0}: no device loader accepts it", archive);
			return c;
		}

		/// <summary>
		/// Prints a stored case: device, start time, events, ECG segments and trends.
		/// </summary>
		private static int Open(string archive)
		{
			IIncidentCase c = OpenCase(archive);
			if (c == null)
				return 1;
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
		/// Converts an encrypted 12-lead file to a Rosetta file and prints the converter's error
		/// code (0 when converted).
		/// </summary>
		private static int ConvertTo(string source, string destination)
		{
			int code = new WelriTra.ZentevikRosettaConverter().ConvertZentevikEncrypted12Lead(source, destination);
			Console.WriteLine("error code {0}", code);
			return code;
		}

		/// <summary>
		/// config-get hs1|hs1a|g5: reads the device's configuration over OBEX (settings in App.config).
		/// </summary>
		private static int ConfigGet(string[] args)
		{
			if (args.Length != 2)
				return Usage();
			HS1ConfigurationBase config;
			CommErrorCode code = ReadConfiguration(args[1], out config);
			Console.WriteLine("read: {0}", code);
			if (config == null)
				return 1;
			foreach (System.Reflection.PropertyInfo p in config.GetType().GetProperties())
				Console.WriteLine("  {0} = {1}", p.Name, p.GetValue(config, null));
			return 0;
		}

		/// <summary>
		/// config-set hs1|hs1a|g5 setting value: reads the configuration, changes one setting, writes
		/// it back and reads it again.
		/// </summary>
		private static int ConfigSet(string[] args)
		{
			if (args.Length != 4)
				return Usage();
			HS1ConfigurationBase config;
			if (ReadConfiguration(args[1], out config) != CommErrorCode.SUCCESS || config == null)
				return ConfigGet(new string[] { "config-get", args[1] });

			System.Reflection.PropertyInfo p = config.GetType().GetProperty(args[2]);
			object value = p.PropertyType.IsEnum ? Enum.Parse(p.PropertyType, args[3], true) : Convert.ChangeType(args[3], p.PropertyType);
			p.SetValue(config, value, null);

			HS1BaseDevice device = Device(args[1]);
			CommErrorCode code = device is BrightG5Device
				? ((BrightG5Device)device).SetDeviceConfiguration((G5Configuration)config)
				: device.SetConfigurationToDevice(config);
			Console.WriteLine("write: {0}", code);
			return code == CommErrorCode.SUCCESS ? ConfigGet(new string[] { "config-get", args[1] }) : 1;
		}

		private static CommErrorCode ReadConfiguration(string kind, out HS1ConfigurationBase config)
		{
			HS1BaseDevice device = Device(kind);
			Console.WriteLine("device: {0}", device.DeviceName);
			if (device is BrightG5Device)
			{
				G5Configuration g5;
				CommErrorCode code = ((BrightG5Device)device).GetDeviceConfiguration(out g5);
				config = g5;
				return code;
			}
			return device.GetConfigurationFromDevice(out config);
		}

		private static HS1BaseDevice Device(string kind)
		{
			switch (kind)
			{
				case "hs1": return new HS1Device();
				case "hs1a": return new HS1aDevice();
				case "g5": return new BrightG5Device();
				default: throw new ArgumentException("device kind is hs1, hs1a or g5");
			}
		}

		/// <summary>
		/// Opens a stored case and writes it into folder as ErXml.
		/// </summary>
		private static int Export(string archive, string folder)
		{
			IIncidentCase c = OpenCase(archive);
			if (c == null)
				return 1;
			Zentevik.LanmeBex.DataSDK.ErXml.ErXmlExporter.Export(c, folder);
			Console.WriteLine("case {0}: {1} events, {2} segments written to {3}", c.IncidentCaseId, c.Events.Count, c.ECGDataSegments.Count, folder);
			return 0;
		}

		/// <summary>
		/// Prints the audio segments of a stored case: their times and the sound they hold.
		/// </summary>
		private static int Audio(string archive)
		{
			IIncidentCase c = OpenCase(archive);
			if (c == null)
				return 1;
			foreach (IAudioDataSegment a in c.AudioSegments)
			{
				Console.WriteLine("{0,9} ms to {1,9} ms  {2} bytes at {3} Hz", a.StartTime, a.EndTime, a.GetData().Length, a.SampleRate);
			}
			return 0;
		}

		/// <summary>
		/// Draws one channel of a stored case, all its segments, as 25 cm strips to a PNG at 200 dpi.
		/// </summary>
		private static int Strip(string archive, int channel, string png)
		{
			IIncidentCase c = OpenCase(archive);
			if (c == null)
				return 1;
			ECGDataSegmentCollection segments = c.ECGDataSegments.Select(s => s.ChannelID == channel);
			if (segments.Count == 0)
			{
				Console.Error.WriteLine("{0}: no ECG on channel {1}", archive, channel);
				return 1;
			}
			TimeRange range = new TimeRange(segments.Min(s => s.StartTime), segments.Max(s => s.EndTime));
			using (ECGStrip strip = new ECGStrip(c.ECGDataSegments, c.Events, channel, range, c.StartTime, new SeparateSegments(250) { ShowWallClockTime = true }))
			using (Bitmap bitmap = new Bitmap((int)Math.Ceiling(strip.SizeMM.Width * 200 / 25.4), (int)Math.Ceiling(strip.SizeMM.Height * 200 / 25.4)))
			{
				bitmap.SetResolution(200, 200);
				using (Graphics gc = Graphics.FromImage(bitmap))
				{
					gc.Clear(Color.White);
					strip.OnPaint(gc, new RectangleF(PointF.Empty, strip.SizeMM));
				}
				bitmap.Save(png, ImageFormat.Png);
			}
			return 0;
		}

		private static int Usage()
		{
			Console.Error.WriteLine("usage: LanmeBexExample.exe <command> [arguments]");
			return 2;
		}
	}
}
