/*
 * Declares a device loader with a priority: it opens an archived case, imports external recordings
 * into a data store (optionally with an overriding start time) and lists candidates under a path.
 */
using System;

namespace Zentevik.LanmeBex.DataSDK
{
	public interface ICaseLoader
	{
		ICaseLoader CaseLoader { get; }
		int Priority { get; }
		IIncidentCase LoadIncidentCase(string hic_file);
		bool LoadExternalCaseData(string data_store, string ext_path, string ext_file, string case_id, out string data_store_file);
		bool LoadExternalCaseData(string data_store, string ext_path, string ext_file, string case_id, DateTime? overriding_start_time, out string data_store_file);
		CaseCandidateCollection FerretForCases(string path, int level);
	}
}
