namespace Zentevik.LanmeBex.DataSDK.Hic
{
	public class HicMemberFilenameMap
	{
		public void Add(string full_path, string member_name) { throw new NotImplementedYetException(); }
	}
}
