namespace Zentevik.LanmeBex.DataSDK.Common
{
	public static class MathUtil
	{
		public static float RoundUpNice(float v, float increment) { throw new NotImplementedYetException(); }
		public static float RoundDownNice(float v, float increment) { throw new NotImplementedYetException(); }
	}
}
