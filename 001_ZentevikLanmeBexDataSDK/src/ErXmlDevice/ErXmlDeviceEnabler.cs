using System;
using System.Xml;
using Zentevik.LanmeBex.DataSDK.Hic;
using Zentevik.LanmeBex.DataSDK.Xml;

namespace Zentevik.LanmeBex.DataSDK.ErXmlDevice
{
	public abstract class ErXmlDeviceEnabler : ICaseLoader
	{
		protected string mCandidateExtPath;
		protected System.Xml.XmlDocument LoadCandidateXmlDoc(string file) { throw new NotImplementedYetException(); }
		protected void AddCandidateFileMember(Zentevik.LanmeBex.DataSDK.Hic.HicMemberFilenameMap file_map, string file) { throw new NotImplementedYetException(); }
		public virtual IIncidentCase LoadIncidentCase(string hic_file) { throw new NotImplementedYetException(); }
		public ICaseLoader CaseLoader { get; }
		public int Priority { get; }
		public bool LoadExternalCaseData(string data_store, string ext_path, string ext_file, string case_id, out string data_store_file) { throw new NotImplementedYetException(); }
		public bool LoadExternalCaseData(string data_store, string ext_path, string ext_file, string case_id, DateTime? overriding_start_time, out string data_store_file) { throw new NotImplementedYetException(); }
		public CaseCandidateCollection FerretForCases(string path, int level) { throw new NotImplementedYetException(); }
		protected virtual ICaseCandidate CreateCaseCandidate(string path) { throw new NotImplementedYetException(); }
		protected virtual void Add12LeadDataFiles(Zentevik.LanmeBex.DataSDK.Hic.HicMemberFilenameMap file_map, Zentevik.LanmeBex.DataSDK.Xml.XmlAttributeSDKCollection ev_file_nodes) { throw new NotImplementedYetException(); }
		protected virtual void Add12LeadDataFiles(Zentevik.LanmeBex.DataSDK.Hic.HicMemberFilenameMap file_map, string ev_file) { throw new NotImplementedYetException(); }
	}
}
