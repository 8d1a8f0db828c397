using Zentevik.LanmeBex.DataSDK.HS1;

namespace Zentevik.LanmeBex.DataSDK.Impl
{
	internal static class ECG200Filter
	{
		public static void GetDataBracket(int n_samples, int offset, int count, out int fetch_offset, out int fetch_count, out int filter_offset, out int filter_count) { throw new NotImplementedYetException(); }
		public static int Apply(int[] unfiltered, int n_samples, int filter_offset, int filter_count, int[] data, int out_offset) { throw new NotImplementedYetException(); }
	}
}
