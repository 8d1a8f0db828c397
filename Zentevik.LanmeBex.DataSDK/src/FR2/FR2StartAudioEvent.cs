using System;

using Zentevik.LanmeBex.DataSDK.Common;
using Zentevik.LanmeBex.DataSDK.Impl;

namespace Zentevik.LanmeBex.DataSDK.FR2
{
	internal class FR2StartAudioEvent : StartOfSegmentEvent
	{

		private bool timeNotBasedOnEDBT = false;

		public FR2StartAudioEvent( byte[] ev_data, DateTime epoch, int t_adjustment)
			: base( MonitorEventType.startofAudio, SegmentDataType.AudioData, 0, FR2Event.EDBT( ev_data))
		{
			int usecode;
			ByteBuffer bf = new BigEndianByteBuffer( ev_data);
			bf.GetValueAt( 4, out usecode);
			int edbt = FR2Event.EDBT( ev_data);
			// An EDBT of 0 means no timing, so the time is estimated from the use code instead.
			if (edbt == 0)  // no valid EDBT
			{
				// Z3 gets 3 periods after U0104  observed time from data (app note)
				int msec = 5 * usecode + 3300;
				this.SetEventData( epoch, msec, ev_data);
				timeNotBasedOnEDBT = true;
			}
			else
			{
				// assume it's dependable, just convert it to ms
				int msec = 5 * edbt;

				SetEventData( epoch, msec + t_adjustment, ev_data);
				timeNotBasedOnEDBT = false;
			}
		}

		public void AdjustTime (FR2PowerCycleEvent use_ev)
		{
			DateTime epoch = use_ev.Epoch;
			int msec = Milliseconds;

			// update if based on EDBT
			if (!timeNotBasedOnEDBT) msec += use_ev.TimeOffsetAdjustment;

			SetEventData( epoch, msec);
		}
	}
}
