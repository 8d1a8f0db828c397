using Zentevik.LanmeBex.DataSDK.Common;

namespace Zentevik.LanmeBex.DataSDK
{
	public static class InternalApi
	{
		private static bool? mResearchMode;

		/// <summary>
		/// Whether research-only data (unfiltered ECG, CMC and impedance segments, proprietary
		/// events) is loaded: the app setting "ResearchMode", off unless it is "true".
		/// </summary>
		public static bool ResearchMode
		{
			get
			{
				if (mResearchMode == null)
				{
					bool on;
					mResearchMode = bool.TryParse(AppConfigUtil.GetAppSetting("ResearchMode"), out on) && on;
				}
				return mResearchMode.Value;
			}
			internal set { mResearchMode = value; }
		}
	}
}
