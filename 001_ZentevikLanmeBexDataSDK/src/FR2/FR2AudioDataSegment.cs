namespace Zentevik.LanmeBex.DataSDK.FR2
{
	internal class FR2AudioDataSegment : IAudioDataSegment
	{
		public FR2AudioDataSegment(FR2IncidentCase incident_case, int segment_id, int start_msec, int end_msec, int file_offset) { throw new NotImplementedYetException(); }
		public int DataLength { get; }
		public void TrimOverlap(FR2AudioDataSegment next) { throw new NotImplementedYetException(); }
	}
}
