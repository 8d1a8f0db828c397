namespace Zentevik.LanmeBex.DataSDK.SCPLite
{
	internal static class EvLut
	{
		public static MonitorEventType lookup(ushort event_id) { throw new NotImplementedYetException(); }
		public static MonitorEventType lookup(ushort event_id, byte sub_type) { throw new NotImplementedYetException(); }
		public static int Length { get; }
	}
}
