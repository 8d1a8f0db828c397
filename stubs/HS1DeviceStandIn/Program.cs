// Stand-in for an HS1-family device (a real device cannot be had): serves the device's side of the
// configuration exchange on a loopback port. Ports come from App.config or the command line:
//     mono HS1DeviceStandIn.exe [hs1-port cr-port]
using System;
using System.Configuration;
using System.Threading;

namespace HS1DeviceStandIn
{
	internal static class Program
	{
		private static int Main(string[] args)
		{
			int port = int.Parse(args.Length > 1 ? args[0] : ConfigurationManager.AppSettings["HS1_Port"]);
			int reply_port = int.Parse(args.Length > 1 ? args[1] : ConfigurationManager.AppSettings["CR_Port"]);

			DeviceStandIn device = new DeviceStandIn(port, reply_port);
			device.Start();
			Console.WriteLine("HS1 device stand-in listening on 127.0.0.1:{0}, replies to port {1}", port, reply_port);
			Thread.Sleep(Timeout.Infinite);
			return 0;
		}
	}
}
