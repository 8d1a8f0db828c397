/*
 * An event that marks where a data segment starts: its data type, lead and sample index.
 */
using Zentevik.LanmeBex.DataSDK.Impl;

namespace Zentevik.LanmeBex.DataSDK
{
	public interface IStartOfSegmentEvent : IMonitorEvent
	{
		Zentevik.LanmeBex.DataSDK.Impl.SegmentDataType DataType { get; }
		int LeadID { get; }
		int SampleIndex { get; }
	}
}
