using System;

namespace Zentevik.LanmeBex.DataSDK.Impl
{
	public abstract class CaseCandidate : ICaseCandidate
	{
		protected IDeviceInfo mDeviceInfo;
		protected DateTime? mTimestamp;
		protected TimestampType mTimestampType;
		public DateTime? IncidentTimestamp { get; }
		public DateTime? IncidentTimestampByDevice { set { throw new NotImplementedYetException(); } }
		public void SetTimestamp(DateTime t) { throw new NotImplementedYetException(); }
		public void SetTimestampType(TimestampType t) { throw new NotImplementedYetException(); }
		protected virtual ICaseLoader CaseLoader { get; }
		public virtual bool Load(IDataStore data_store, string case_id) { throw new NotImplementedYetException(); }
		public virtual string CandidateId { get; }
		public virtual string FolderPath { get; }
		public virtual string CaseFile { get; }
		public virtual string Source { get; }
	}
}
