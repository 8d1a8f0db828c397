namespace Zentevik.LanmeBex.DataSDK
{
	/// <summary>
	/// A stretch of recorded audio of a case; the element type of AudioDataSegmentCollection.
	/// </summary>
	public interface IAudioDataSegment
	{
	}
}
