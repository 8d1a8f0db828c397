namespace Zentevik.LanmeBex.DataSDK.FR2
{
	internal class FR2NewUseEvent : FR2PowerCycleEvent
	{
		int mOffsetAdjustment;

		public FR2NewUseEvent( byte[] ev_data) 
			: base( MonitorEventType.powerCycleUse, ev_data, /*epoch_offset*/8, /*counter_offset*/12)
		{
			// number of cycles corresponding to fixed preheatup time	
			mOffsetAdjustment = 3300 + 5 * (mDelayLoopCounter - mEDBT0);

		}

		public override int TimeOffsetAdjustment
		{
			get { return mOffsetAdjustment; }
		}
	}
}
