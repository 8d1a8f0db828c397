/*
 * Each method checks the shared switch before formatting, so a message at a disabled level costs
 * no string.Format, and each level goes to its matching Trace method.
 */
using System;
using System.Diagnostics;

namespace Zentevik.LanmeBex.DataSDK
{
	/// <summary>
	/// The SDK's log, written to System.Diagnostics.Trace. The level is the trace switch
	/// "LanmeBex" of the host program's .config (Warning unless set); LogNoFilter always writes.
	/// </summary>
	public static class TraceLog
	{
		private static readonly TraceSwitch sSwitch = new TraceSwitch("LanmeBex", "Zentevik LanmeBex Data SDK", "Warning");

		public static void LogError(string format, params object[] args)
		{
			if (sSwitch.TraceError)
			{
				Trace.TraceError(Format(format, args));
			}
		}

		public static void LogWarning(string format, params object[] args)
		{
			if (sSwitch.TraceWarning)
			{
				Trace.TraceWarning(Format(format, args));
			}
		}

		public static void LogInfo(string format, params object[] args)
		{
			if (sSwitch.TraceInfo)
			{
				Trace.TraceInformation(Format(format, args));
			}
		}

		public static void LogVerbose(string format, params object[] args)
		{
			if (sSwitch.TraceVerbose)
			{
				// Verbose has no Trace method of its own, so it is written as a line under the
				// category Verbose.
				Trace.WriteLine(Format(format, args), "Verbose");
			}
		}

		public static void LogNoFilter(string format, params object[] args)
		{
			Trace.WriteLine(Format(format, args));
		}

		public static void LogException(Exception ex)
		{
			// The exception's ToString, stack trace included, is logged at Error level, so a
			// switch set to Off hides it.
			LogError("{0}", ex);
		}

		private static string Format(string format, object[] args)
		{
			// With no arguments the format is written as it stands, so braces in a plain message
			// cannot make string.Format throw.
			return (args == null || args.Length == 0) ? format : string.Format(format, args);
		}
	}
}
