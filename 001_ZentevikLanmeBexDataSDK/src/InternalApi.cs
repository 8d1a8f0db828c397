namespace Zentevik.LanmeBex.DataSDK
{
	public static class InternalApi
	{
		public static bool ResearchMode { get; }
	}
}
