namespace Zentevik.LanmeBex.DataSDK.TwelveLead
{
	internal static class ISO6392LUT
	{
		public static string LookupLanguage(string iso6392_code) { throw new NotImplementedYetException(); }
		public static string LookupCulture(string iso6392_code) { throw new NotImplementedYetException(); }
	}
}
