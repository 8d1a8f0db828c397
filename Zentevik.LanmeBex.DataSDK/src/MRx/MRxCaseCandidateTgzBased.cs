/*
 * Keeps the identity of a tar.gz-packed MRx candidate: the constructor fixes the case id, folder,
 * file and loader, which come back as the base's CandidateId, FolderPath, CaseFile and CaseLoader.
 */
using Zentevik.LanmeBex.DataSDK.Impl;

namespace Zentevik.LanmeBex.DataSDK.MRx
{
	/// <summary>
	/// An MRx recording found as one file packing its ErXml files in a tar.gz archive.
	/// </summary>
	internal abstract class MRxCaseCandidateTgzBased : CaseCandidate
	{
		/// <summary>
		/// Protected and writable so subclasses can fill them; this class never sets them.
		/// </summary>
		protected string mReferenceID;
		protected string mInstitutionName;
		private readonly string mCaseId;
		private readonly string mPath;
		private readonly string mFile;
		private readonly ICaseLoader mCaseLoader;

		protected MRxCaseCandidateTgzBased(string case_id, string path, string file, ICaseLoader case_loader, IDeviceInfo device_info)
		{
			mCaseId = case_id;
			mPath = path;
			mFile = file;
			mCaseLoader = case_loader;
			// mDeviceInfo belongs to the base CaseCandidate.
			mDeviceInfo = device_info;
		}

		public override string CandidateId
		{
			get { return mCaseId; }
		}

		public override string FolderPath
		{
			get { return mPath; }
		}

		public override string CaseFile
		{
			get { return mFile; }
		}

		protected override ICaseLoader CaseLoader
		{
			get { return mCaseLoader; }
		}
	}
}
