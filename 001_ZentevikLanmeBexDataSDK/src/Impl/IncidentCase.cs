using System;
using System.IO;

namespace Zentevik.LanmeBex.DataSDK.Impl
{
	public abstract class IncidentCase : IIncidentCase
	{
		public static readonly DateTime InvalidTime;
		public static bool TimeIsInvalid(DateTime t) { throw new NotImplementedYetException(); }
		protected string mCaseId;
		protected string mInternalCaseId;
		protected DateTime mEpoch;
		protected TimestampType mEpochType;
		protected IDeviceInfo mDeviceInfo;
		protected AncillaryFile mAncillaryData;
		public string IncidentCaseId { get; }
		public IDeviceInfo DeviceInfo { get; }
		public MonitorEventCollection Events { get; }
		public string Filename { get; }
		public Stream SubDataStream(string member_name) { throw new NotImplementedYetException(); }
		public long SubDataStreamLength(string member_name) { throw new NotImplementedYetException(); }
		public virtual IncidentCase IntelligentClone() { throw new NotImplementedYetException(); }
		protected virtual void LoadCaseInformation() { throw new NotImplementedYetException(); }
		protected virtual MonitorEventCollection loadEvents() { throw new NotImplementedYetException(); }
		protected virtual TrendingCollection loadTrendings() { throw new NotImplementedYetException(); }
		protected virtual ECGDataSegmentCollection loadECGDataSegments() { throw new NotImplementedYetException(); }
		protected virtual AudioDataSegmentCollection loadAudioSegments() { throw new NotImplementedYetException(); }
	}
}
