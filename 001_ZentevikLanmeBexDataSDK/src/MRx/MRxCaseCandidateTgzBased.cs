using Zentevik.LanmeBex.DataSDK.Impl;

namespace Zentevik.LanmeBex.DataSDK.MRx
{
	internal abstract class MRxCaseCandidateTgzBased : CaseCandidate
	{
		protected string mReferenceID;
		protected string mInstitutionName;
		protected MRxCaseCandidateTgzBased(string case_id, string path, string file, ICaseLoader case_loader, IDeviceInfo device_info) { throw new NotImplementedYetException(); }
	}
}
