/*
 * An event of a case: Milliseconds, caption, type, timestamp with a validity flag, and internal
 * bytes.
 */
using System;

namespace Zentevik.LanmeBex.DataSDK
{
	public interface IMonitorEvent
	{
		int Milliseconds { get; }
		string Caption { get; }
		MonitorEventType TypeOfEvent { get; }
		DateTime Timestamp { get; }
		bool TimestampIsValid { get; }
		byte[] InternalData { get; }
	}
}
