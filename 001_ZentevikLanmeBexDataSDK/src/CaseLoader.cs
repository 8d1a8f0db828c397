using System;
using Zentevik.LanmeBex.DataSDK.Hic;

namespace Zentevik.LanmeBex.DataSDK
{
	public static class CaseLoader
	{
		internal static void SetIncidentCaseStartTime(Zentevik.LanmeBex.DataSDK.Hic.IHicWriter writer, DateTime start_time, TimestampType type) { throw new NotImplementedYetException(); }
		public static ICaseLoader MRxTsvCaseLoader { get; }
	}
}
