using System;

namespace Zentevik.LanmeBex.DataSDK
{
	/// <summary>
	/// A recording found in a folder, ready to be imported into a case store.
	/// </summary>
	public interface ICaseCandidate
	{
		string CandidateId { get; }
		string FolderPath { get; }
		string CaseFile { get; }
		string Source { get; }
		DateTime? IncidentTimestamp { get; }
		IDeviceInfo DeviceInfo { get; }
		bool Load(IDataStore data_store, string case_id);
	}
}
