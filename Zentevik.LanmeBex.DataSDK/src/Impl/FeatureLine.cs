namespace Zentevik.LanmeBex.DataSDK.Impl
{
	/// <summary>
	/// A line that marks a feature on a segment's strip; a segment carries them in FeatureLines.
	/// Nothing in the SDK creates or draws one yet, so it holds no data.
	/// </summary>
	public class FeatureLine
	{
	}
}
