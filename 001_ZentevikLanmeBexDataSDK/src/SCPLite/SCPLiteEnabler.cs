using System;
using System.IO;

namespace Zentevik.LanmeBex.DataSDK.SCPLite
{
	internal abstract class SCPLiteEnabler : ICaseLoader
	{
		public virtual IIncidentCase LoadIncidentCase(string hic_file) { throw new NotImplementedYetException(); }
		public ICaseLoader CaseLoader { get; }
		public int Priority { get; }
		public bool LoadExternalCaseData(string data_store, string ext_path, string ext_file, string case_id, out string data_store_file) { throw new NotImplementedYetException(); }
		public bool LoadExternalCaseData(string data_store, string ext_path, string ext_file, string case_id, DateTime? overriding_start_time, out string data_store_file) { throw new NotImplementedYetException(); }
		public CaseCandidateCollection FerretForCases(string path, int level) { throw new NotImplementedYetException(); }
		protected virtual CaseCandidateCollection FerretForCases(DirectoryInfo dir, int level) { throw new NotImplementedYetException(); }
	}
}
