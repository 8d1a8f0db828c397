namespace Zentevik.LanmeBex.DataSDK.MRx
{
	internal class MRxCaseCandidate
	{
		public static ICaseCandidate CreateInstance(string path, ICaseLoader case_loader) { throw new NotImplementedYetException(); }
	}
}
