namespace Zentevik.LanmeBex.DataSDK.Impl
{
	public abstract class IncidentCaseHicBased : IncidentCase
	{
		protected IncidentCaseHicBased(string hic_file_name) { throw new NotImplementedYetException(); }
		protected IncidentCaseHicBased(IncidentCaseHicBased another) { throw new NotImplementedYetException(); }
		public string[] GetMembersOfExtension(string ext) { throw new NotImplementedYetException(); }
	}
}
