using Zentevik.LanmeBex.DataSDK.Impl;

namespace Zentevik.LanmeBex.DataSDK.HS1
{
	internal class PatientUse : CaseCandidate
	{
		public static string PatientUseID(string serial_num, uint use_record_id, uint sequence_count) { throw new NotImplementedYetException(); }
		public void SetCandidateFilePathInfo(string directory, string file_name) { throw new NotImplementedYetException(); }
	}
}
