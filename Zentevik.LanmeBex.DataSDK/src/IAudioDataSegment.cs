namespace Zentevik.LanmeBex.DataSDK
{
	/// <summary>
	/// A stretch of recorded audio of a case; the element type of AudioDataSegmentCollection.
	/// </summary>
	public interface IAudioDataSegment
	{
		/// <summary>
		/// Milliseconds from the start of the case.
		/// </summary>
		int StartTime { get; }
		int EndTime { get; }
		/// <summary>
		/// Samples per second of the sound data.
		/// </summary>
		int SampleRate { get; }
		/// <summary>
		/// The sound samples of the segment.
		/// </summary>
		byte[] GetData();
	}
}
