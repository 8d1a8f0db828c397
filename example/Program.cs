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
				case "export": return Export(args);
				default:
					return Usage();
			}
		}

		/// <summary>
		/// export &lt;archive&gt; &lt;folder&gt;: opens a stored case and writes it into folder as ErXml.
		/// </summary>
		private static int Export(string[] args)
		{
			if (args.Length != 3)
				return Usage();
			Zentevik.LanmeBex.DataSDK.IIncidentCase incident_case = Zentevik.LanmeBex.DataSDK.CaseLoader.LoadIncidentCase(args[1]);
			if (incident_case == null)
			{
				Console.Error.WriteLine("no loader opens {0}", args[1]);
				return 1;
			}
			Zentevik.LanmeBex.DataSDK.ErXml.ErXmlExporter.Export(incident_case, args[2]);
			Console.WriteLine("{0}: {1} events, {2} segments written to {3}", incident_case.IncidentCaseId,
				incident_case.Events.Count, incident_case.ECGDataSegments.Count, args[2]);
			return 0;
		}

		private static int Usage()
		{
			Console.Error.WriteLine("usage: LanmeBexExample.exe <command> [arguments]");
			return 2;
		}
	}
}
