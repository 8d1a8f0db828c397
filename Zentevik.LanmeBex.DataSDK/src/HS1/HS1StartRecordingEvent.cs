/*
 * Records a start-of-recording event that opens an ECG segment on the pads lead at time 0. The two
 * counters are written only in research mode.
 */
namespace Zentevik.LanmeBex.DataSDK.HS1
{
	using Zentevik.LanmeBex.DataSDK.Common;
	using Zentevik.LanmeBex.DataSDK.Impl;
	using Zentevik.LanmeBex.DataSDK.ErXml;
	using System.Collections.Specialized;  // for StringDictionary
	
	// This will be used to record "start recording" events
	// captured automatically. 
	internal class HS1StartRecordingEvent : StartOfSegmentEvent 
	{
		private int mUseCount = -1;

		private int mCount = -1;

		public HS1StartRecordingEvent(uint count, uint use_count) : base(MonitorEventType.StartRecording, SegmentDataType.ECGData, ECGLeadLUT.PADS, 0) {
			// The unsigned counters are cast to int for output; the -1 initial values are always
			// replaced here.
			mUseCount = (int)use_count;
			mCount = (int)count;
		}

		public override void Serialize(IEvt evt) {
			base.Serialize(evt);
			if (InternalApi.ResearchMode) {
				evt.Add<int>("useCount", mUseCount);
				evt.Add<int>("count", mCount);
			}
		}
	}
}
