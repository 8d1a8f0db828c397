using System;

namespace Zentevik.LanmeBex.DataSDK.MRx
{
	internal abstract class MRxCaseCandidateTgzBased : ICaseCandidate
	{
		protected string mReferenceID;
		protected string mInstitutionName;
		protected MRxCaseCandidateTgzBased(string case_id, string path, string file, ICaseLoader case_loader, IDeviceInfo device_info) { throw new NotImplementedYetException(); }
		public DateTime? IncidentTimestampByDevice { set { throw new NotImplementedYetException(); } }
		public virtual string Source { get; }
	}
}
