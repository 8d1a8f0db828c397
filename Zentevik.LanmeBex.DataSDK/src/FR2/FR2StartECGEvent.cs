/*
 * Starts an ECG pads segment; the sample index is FR2Event.EDBT of the raw event bytes.
 */
using Zentevik.LanmeBex.DataSDK.Impl;

namespace Zentevik.LanmeBex.DataSDK.FR2
{
	internal class FR2StartECGEvent : StartOfSegmentEvent
	{
		public FR2StartECGEvent( byte[] ev_data)
			: base( MonitorEventType.startofECG, SegmentDataType.ECGData, ECGLeadLUT.PADS, FR2Event.EDBT( ev_data))
		{
		}
	}
}
