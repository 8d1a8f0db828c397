/*
 * Marks where a data segment begins, recording its data type, lead and sample index. The
 * three-argument constructor tags it as a generic startofSegment event.
 */
using Zentevik.LanmeBex.DataSDK;
using Zentevik.LanmeBex.DataSDK.ErXml;

namespace Zentevik.LanmeBex.DataSDK.Impl
{
	internal class StartOfSegmentEvent : MonitorEvent, IStartOfSegmentEvent
	{
		private SegmentDataType mDataType;
		private int mLeadID;
		private int mSampleIndex;

		public StartOfSegmentEvent( SegmentDataType t, int lead_id, int sample_idx)
			: this( MonitorEventType.startofSegment, t, lead_id, sample_idx)
		{
			mDataType = t;
			mLeadID = lead_id;
			mSampleIndex = sample_idx;
		}

		public StartOfSegmentEvent( MonitorEventType t_ev, SegmentDataType t, int lead_id, int sample_idx)
			: base( t_ev)
		{
			mDataType = t;
			mLeadID = lead_id;
			mSampleIndex = sample_idx;
		}

		public int AdjustSampleIndex(int delta)
		{
			// Shifts the index by delta, which may be negative, and returns the updated value.
			mSampleIndex += delta;
			return mSampleIndex;
		}

		#region IStartOfSegmentEvent Members
		public SegmentDataType DataType
		{
			get { return mDataType; }
		}

		public int LeadID
		{
			get { return mLeadID; }
		}

		public int SampleIndex
		{
			get { return mSampleIndex; }
		}
		#endregion


		#region MonitorEvent overrides
		public override void Serialize(IEvt evt)
		{
			base.Serialize(evt);
			evt.Add("dataType", mDataType);
			// Lead IDs of 0 or less are left out; FR2 audio starts pass 0, so they carry no
			// ecgLead entry.
			if (mLeadID>0)
			{
				evt.Add("ecgLead", ECGLeadLUT.Lookup( mLeadID));
			}
			evt.Add("sampleIndex", mSampleIndex);
		}
		#endregion
	}
}
