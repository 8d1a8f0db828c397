namespace Zentevik.LanmeBex.DataSDK.Impl
{
	public class FeatureLine
	{
	}
}
