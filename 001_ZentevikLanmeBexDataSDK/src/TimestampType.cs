namespace Zentevik.LanmeBex.DataSDK
{
	public enum TimestampType
	{
		DeviceInternal,
		LoadtimeOverride,
		LoadtimeSet,
		PowerUpSet,
	}
}
