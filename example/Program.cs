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
				default:
					return Usage();
			}
		}

		private static int Usage()
		{
			Console.Error.WriteLine("usage: LanmeBexExample.exe <command> [arguments]");
			return 2;
		}
	}
}
