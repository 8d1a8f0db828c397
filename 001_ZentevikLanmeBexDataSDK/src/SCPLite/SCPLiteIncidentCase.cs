using System.IO;
using Zentevik.LanmeBex.DataSDK.Impl;

namespace Zentevik.LanmeBex.DataSDK.SCPLite
{
	internal abstract class SCPLiteIncidentCase : IncidentCaseHicBased
	{
		public static bool CheckSOS { get; }
		public static bool UsePCISampleCounts { get; }
		protected SCPLiteIncidentInformation mInfo;
		protected SCPLiteIndex IndexInfo { get; }
		protected SCPLiteIncidentCase(string hic_file) : base(hic_file) { throw new NotImplementedYetException(); }
		protected SCPLiteIncidentCase(SCPLiteIncidentCase another) : base(another) { throw new NotImplementedYetException(); }
		protected virtual bool IsOfDevice(IDeviceInfo device_info) { throw new NotImplementedYetException(); }
		protected virtual MonitorEventCollection DecodeEvents(Stream ev_stream) { throw new NotImplementedYetException(); }
	}
}
