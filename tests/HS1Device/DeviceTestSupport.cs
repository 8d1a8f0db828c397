using System;
using System.IO;
using System.Net;
using System.Net.Sockets;

using Zentevik.LanmeBex.DataSDK.Net;
using Zentevik.LanmeBex.DataSDK.Obex;

namespace Zentevik.LanmeBex.DataSDK.Tests.HS1Device
{
	/// <summary>
	/// HS1ObexServer reads its settings once per application domain from the domain's .config, so
	/// the tests that reach it run in a domain of their own whose .config points it at free
	/// loopback ports over INET.
	/// </summary>
	internal static class DeviceTestSettings
	{
		private const string Config =
			"<configuration><appSettings>" +
			"<add key='Zentevik.LanmeBex.DeviceSDK.HS1.HS1ObexServer.AF' value='INET'/>" +
			"<add key='Zentevik.LanmeBex.DeviceSDK.HS1.HS1ObexServer.HS1_IPAddress' value='127.0.0.1'/>" +
			"<add key='Zentevik.LanmeBex.DeviceSDK.HS1.HS1ObexServer.HS1_Port' value='{0}'/>" +
			"<add key='Zentevik.LanmeBex.DeviceSDK.HS1.HS1ObexServer.CR_Port' value='{1}'/>" +
			"</appSettings></configuration>";

		/// <summary>
		/// Runs test in the new domain; a failure there comes back as an Exception with its text.
		/// </summary>
		public static void RunInDeviceDomain(CrossAppDomainDelegate test)
		{
			int hs1_port = FreePort();
			int cr_port = FreePort();
			string config = Path.Combine(Path.GetTempPath(), "hs1device-" + Guid.NewGuid().ToString("N") + ".config");
			File.WriteAllText(config, string.Format(Config, hs1_port, cr_port));

			AppDomainSetup setup = new AppDomainSetup();
			setup.ApplicationBase = AppDomain.CurrentDomain.BaseDirectory;
			setup.ConfigurationFile = config;
			AppDomain domain = AppDomain.CreateDomain("HS1Device", null, setup);
			try
			{
				domain.SetData("HS1Port", hs1_port);
				domain.SetData("CRPort", cr_port);
				domain.SetData("Test", test);
				domain.DoCallBack(RunTest);
			}
			finally
			{
				AppDomain.Unload(domain);
				File.Delete(config);
			}
		}

		public static int Port(string name)
		{
			return (int)AppDomain.CurrentDomain.GetData(name);
		}

		private static void RunTest()
		{
			try
			{
				((CrossAppDomainDelegate)AppDomain.CurrentDomain.GetData("Test"))();
			}
			catch (Exception ex)
			{
				throw new Exception(ex.ToString());
			}
		}

		public static int FreePort()
		{
			TcpListener l = new TcpListener(IPAddress.Loopback, 0);
			l.Start();
			int port = ((IPEndPoint)l.LocalEndpoint).Port;
			l.Stop();
			return port;
		}

		public static string Hex(byte[] b)
		{
			return BitConverter.ToString(b).Replace("-", "");
		}

		public static byte[] Bytes(string hex)
		{
			byte[] b = new byte[hex.Length / 2];
			for (int i = 0; i < b.Length; i++)
				b[i] = Convert.ToByte(hex.Substring(2 * i, 2), 16);
			return b;
		}
	}

	/// <summary>
	/// A transport over memory: Receive reads the packets given, Send writes to Output.
	/// </summary>
	internal class MemoryTransport : ITransport
	{
		private MemoryStream mInput = new MemoryStream();
		public MemoryStream Output = new MemoryStream();

		public MemoryTransport(params Packet[] incoming)
		{
			foreach (Packet p in incoming)
			{
				byte[] b = p.Serialize();
				mInput.Write(b, 0, b.Length);
			}
			mInput.Position = 0;
		}

		public bool IsOpen { get { return true; } }
		public void Close() { }
		public void Send(byte[] buf, int offset, int len) { Output.Write(buf, offset, len); }
		public void Send(Stream data) { data.CopyTo(Output); }
		public int Receive(byte[] buf, int offset, int len) { return mInput.Read(buf, offset, len); }
		public int Receive(Stream data) { long n = mInput.Length - mInput.Position; mInput.CopyTo(data); return (int)n; }
	}
}
