namespace Zentevik.LanmeBex.DataSDK.SCPLite
{
	/// <summary>
	/// Event types of the SCPLite event ids; the position in the table is the event id.
	/// </summary>
	internal static class EvLut
	{
		private static readonly MonitorEventType U = MonitorEventType.unknown;

		private static readonly MonitorEventType[] Table =
		{
			MonitorEventType.startofSegment,		// 0
			MonitorEventType.Shock,					// 1
			MonitorEventType.shockAdvised,			// 2
			MonitorEventType.pacingStart,			// 3
			MonitorEventType.pacingDelivered,		// 4
			MonitorEventType.pacingEnd,				// 5
			MonitorEventType.cprStart,				// 6
			U,										// 7
			MonitorEventType.cprStartByReset,		// 8
			MonitorEventType.cprStartByShutdown,	// 9
			MonitorEventType.analysisComplete,		// 10
			MonitorEventType.analysisWindowStart,	// 11
			U,										// 12
			MonitorEventType.analysisResult,		// 13
			U, U,									// 14-15
			MonitorEventType.manualModeStart,		// 16
			U,										// 17 heart rate alarm: high or low by its data
			MonitorEventType.spo2LowAlarm,			// 18
			MonitorEventType.charging,				// 19
			MonitorEventType.charged,				// 20
			MonitorEventType.mark,					// 21
			U, U,									// 22-23: by sub-type
			MonitorEventType.leadCheckInProgress,	// 24
			U,										// 25
			MonitorEventType.leadPoor,				// 26
			MonitorEventType.leadGood,				// 27
			U, U, U, U,								// 28-31
			MonitorEventType.leadChange,			// 32
			MonitorEventType.defibReady,			// 33
			U, U, U, U, U, U, U, U, U,				// 34-42
			MonitorEventType.chargingInProgress,	// 43
			MonitorEventType.chargingReady,			// 44
			MonitorEventType.shockReadyInProgress,	// 45
			MonitorEventType.shockReadyComplete,	// 46
			MonitorEventType.notShockable,			// 47
			MonitorEventType.batteryLowWarningOn,	// 48
			MonitorEventType.batteryLowReadyError,	// 49
			MonitorEventType.ProprietaryEvent,		// 50
			MonitorEventType.burstPaceOn,			// 51
			MonitorEventType.printer,				// 52
			MonitorEventType.ecgSharingInProgress,	// 53
			MonitorEventType.ecgSharingComplete,	// 54
			MonitorEventType.spo2SharingInProgress,	// 55
			MonitorEventType.spo2SharingComplete,	// 56
			U, U, U, U, U, U, U, U,					// 57-64
		};

		/// <summary>
		/// Power cycle (22) types by the event's sub-type byte.
		/// </summary>
		private static readonly MonitorEventType[] PowerCycleTypes =
			{ MonitorEventType.powerCycleOn, MonitorEventType.powerCycleOff, MonitorEventType.powerCycleRestart };

		/// <summary>
		/// Mode switch (23) types by the event's sub-type byte.
		/// </summary>
		private static readonly MonitorEventType[] ModeSwitchTypes =
			{ MonitorEventType.modeAED, MonitorEventType.modeManual, MonitorEventType.modePacer, MonitorEventType.modeMonitor };

		/// <summary>
		/// Ids beyond the table give unknown.
		/// </summary>
		public static MonitorEventType lookup(ushort event_id)
		{
			return event_id < Table.Length ? Table[event_id] : MonitorEventType.unknown;
		}

		/// <summary>
		/// Types of the power cycle and mode switch events, which depend on a sub-type; any other
		/// pair gives unknown.
		/// </summary>
		public static MonitorEventType lookup(ushort event_id, byte sub_type)
		{
			MonitorEventType[] types = event_id == 22 ? PowerCycleTypes : event_id == 23 ? ModeSwitchTypes : null;
			return (types != null && sub_type < types.Length) ? types[sub_type] : MonitorEventType.unknown;
		}

		public static int Length
		{
			get { return Table.Length; }
		}
	}
}
