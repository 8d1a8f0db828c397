/*
 * Candidate of a recording whose id, folder and loader are fixed at construction and returned
 * unchanged by the CaseCandidate overrides; its case file is always the ErXml index name.
 */
using Zentevik.LanmeBex.DataSDK.Impl;

namespace Zentevik.LanmeBex.DataSDK.ErXmlDevice
{
	/// <summary>
	/// A recording found as a folder holding an ErXml index file; its loader imports the folder.
	/// </summary>
	public abstract class ErXmlDeviceCaseCandidate : CaseCandidate
	{
		/// <summary>
		/// ErXmlDeviceIncidentCase also reads the index member by this name when it opens a stored
		/// case.
		/// </summary>
		public static readonly string mIndexFileName = ErXml.ErXmlExporter.IndexFileName;

		private readonly string mCaseId;
		private readonly string mPath;
		private readonly ICaseLoader mCaseLoader;

		protected ErXmlDeviceCaseCandidate(string case_id, string path, ICaseLoader case_loader, IDeviceInfo device_info)
		{
			mCaseId = case_id;
			mPath = path;
			mCaseLoader = case_loader;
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
			get { return mIndexFileName; }
		}

		protected override ICaseLoader CaseLoader
		{
			get { return mCaseLoader; }
		}
	}
}
