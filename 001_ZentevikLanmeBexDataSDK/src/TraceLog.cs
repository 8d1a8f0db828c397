using System;

namespace Zentevik.LanmeBex.DataSDK
{
	public static class TraceLog
	{
		public static void LogError(string format, params object[] args) { throw new NotImplementedYetException(); }
		public static void LogWarning(string format, params object[] args) { throw new NotImplementedYetException(); }
		public static void LogVerbose(string format, params object[] args) { throw new NotImplementedYetException(); }
		public static void LogInfo(string format, params object[] args) { throw new NotImplementedYetException(); }
		public static void LogNoFilter(string format, params object[] args) { throw new NotImplementedYetException(); }
		public static void LogException(Exception ex) { throw new NotImplementedYetException(); }
	}
}
