namespace Zentevik.LanmeBex.DataSDK
{
	/// <summary>
	/// Where a case's start time comes from.
	/// </summary>
	public enum TimestampType
	{
		/// <summary>The device's own clock.</summary>
		DeviceInternal,
		/// <summary>Given at import, overriding the device's.</summary>
		LoadtimeOverride,
		/// <summary>Worked out from the recording when it was opened.</summary>
		LoadtimeSet,
		/// <summary>Unknown: times count from power-up.</summary>
		PowerUpSet,
	}
}
