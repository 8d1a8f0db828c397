using System;

namespace Zentevik.LanmeBex.DataSDK
{
	/// <summary>
	/// An opened case: its device, start time, events, ECG segments, trends and audio.
	/// </summary>
	public interface IIncidentCase
	{
		string IncidentCaseId { get; }
		IDeviceInfo DeviceInfo { get; }
		DateTime StartTime { get; }
		TimestampType StartTimeType { get; }
		MonitorEventCollection Events { get; }
		ECGDataSegmentCollection ECGDataSegments { get; }
		TrendingCollection Trendings { get; }
		AudioDataSegmentCollection AudioSegments { get; }
	}
}
