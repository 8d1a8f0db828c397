namespace Zentevik.LanmeBex.DataSDK.Common
{
	public static class AppConfigUtil
	{
		public static string GetAppSetting(string key) { throw new NotImplementedYetException(); }
		public static string GetAppSetting(string key, string default_value) { throw new NotImplementedYetException(); }
	}
}
