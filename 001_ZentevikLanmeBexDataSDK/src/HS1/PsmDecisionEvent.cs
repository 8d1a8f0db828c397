using Zentevik.LanmeBex.DataSDK.Impl;

namespace Zentevik.LanmeBex.DataSDK.HS1
{
	internal class PsmDecisionEvent : MonitorEvent
	{
		public static bool SelectZRangeChangeEvent(IMonitorEvent ev) { throw new NotImplementedYetException(); }
		public ZRangeType? ZRange { get; }
	}
}
