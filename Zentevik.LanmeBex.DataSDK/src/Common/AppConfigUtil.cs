using System.Configuration;

namespace Zentevik.LanmeBex.DataSDK.Common
{
	/// <summary>
	/// Reads the appSettings of the host program's .config file.
	/// </summary>
	public static class AppConfigUtil
	{
		/// <summary>
		/// The setting named key, or null when the .config does not hold it.
		/// </summary>
		public static string GetAppSetting(string key)
		{
			return ConfigurationManager.AppSettings[key];
		}

		/// <summary>
		/// The setting named key, or default_value when the .config does not hold it.
		/// </summary>
		public static string GetAppSetting(string key, string default_value)
		{
			string value = GetAppSetting(key);
			return value != null ? value : default_value;
		}
	}
}
