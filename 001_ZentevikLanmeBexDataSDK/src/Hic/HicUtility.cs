namespace Zentevik.LanmeBex.DataSDK.Hic
{
	internal static class HicUtility
	{
		public static HicMemberFilenameMap GetMemberFilenameMap() { throw new NotImplementedYetException(); }
		public static IHicWriter GetWriter(string hic_file_name) { throw new NotImplementedYetException(); }
	}
}
