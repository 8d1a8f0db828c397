using Zentevik.LanmeBex.DataSDK.Impl;

namespace Zentevik.LanmeBex.DataSDK.SCPLite
{
	internal class SCPLiteHeartRateAlarmEvent : MonitorEvent
	{
		public SCPLiteHeartRateAlarmEvent(HeartRate hr, Measurement limit, bool is_high, Measurement other_limit) { throw new NotImplementedYetException(); }
	}
}
