using System;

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
				case "config-get": return ConfigGet(args);
				case "config-set": return ConfigSet(args);
				default:
					return Usage();
			}
		}

		/// <summary>
		/// config-get hs1|hs1a|g5: reads the device's configuration over OBEX (settings in App.config).
		/// </summary>
		private static int ConfigGet(string[] args)
		{
			if (args.Length != 2)
				return Usage();
			Zentevik.LanmeBex.DataSDK.HS1.HS1ConfigurationBase config;
			Zentevik.LanmeBex.DataSDK.HS1.CommErrorCode code = ReadConfiguration(args[1], out config);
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
			Zentevik.LanmeBex.DataSDK.HS1.HS1ConfigurationBase config;
			if (ReadConfiguration(args[1], out config) != Zentevik.LanmeBex.DataSDK.HS1.CommErrorCode.SUCCESS || config == null)
				return ConfigGet(new string[] { "config-get", args[1] });

			System.Reflection.PropertyInfo p = config.GetType().GetProperty(args[2]);
			object value = p.PropertyType.IsEnum ? Enum.Parse(p.PropertyType, args[3], true) : Convert.ChangeType(args[3], p.PropertyType);
			p.SetValue(config, value, null);

			Zentevik.LanmeBex.DataSDK.HS1.HS1BaseDevice device = Device(args[1]);
			Zentevik.LanmeBex.DataSDK.HS1.CommErrorCode code = device is Zentevik.LanmeBex.DataSDK.HS1.BrightG5Device
				? ((Zentevik.LanmeBex.DataSDK.HS1.BrightG5Device)device).SetDeviceConfiguration((Zentevik.LanmeBex.DataSDK.HS1.G5Configuration)config)
				: device.SetConfigurationToDevice(config);
			Console.WriteLine("write: {0}", code);
			return code == Zentevik.LanmeBex.DataSDK.HS1.CommErrorCode.SUCCESS ? ConfigGet(new string[] { "config-get", args[1] }) : 1;
		}

		private static Zentevik.LanmeBex.DataSDK.HS1.CommErrorCode ReadConfiguration(string kind, out Zentevik.LanmeBex.DataSDK.HS1.HS1ConfigurationBase config)
		{
			Zentevik.LanmeBex.DataSDK.HS1.HS1BaseDevice device = Device(kind);
			Console.WriteLine("device: {0}", device.DeviceName);
			if (device is Zentevik.LanmeBex.DataSDK.HS1.BrightG5Device)
			{
				Zentevik.LanmeBex.DataSDK.HS1.G5Configuration g5;
				Zentevik.LanmeBex.DataSDK.HS1.CommErrorCode code = ((Zentevik.LanmeBex.DataSDK.HS1.BrightG5Device)device).GetDeviceConfiguration(out g5);
				config = g5;
				return code;
			}
			return device.GetConfigurationFromDevice(out config);
		}

		private static Zentevik.LanmeBex.DataSDK.HS1.HS1BaseDevice Device(string kind)
		{
			switch (kind)
			{
				case "hs1": return new Zentevik.LanmeBex.DataSDK.HS1.HS1Device();
				case "hs1a": return new Zentevik.LanmeBex.DataSDK.HS1.HS1aDevice();
				case "g5": return new Zentevik.LanmeBex.DataSDK.HS1.BrightG5Device();
				default: throw new ArgumentException("device kind is hs1, hs1a or g5");
			}
		}

		private static int Usage()
		{
			Console.Error.WriteLine("usage: LanmeBexExample.exe <command> [arguments]");
			return 2;
		}
	}
}
