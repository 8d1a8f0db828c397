/*
 * A sampled ECG stretch: channel, lead, time span, sample rate, LSB unit and its samples.
 */
using Zentevik.LanmeBex.DataSDK.HS1;

namespace Zentevik.LanmeBex.DataSDK
{
	public interface IECGDataSegment
	{
		int ChannelID { get; }
		int LeadID { get; }
		int StartTime { get; }
		int EndTime { get; }
		int SampleRate { get; }
		decimal LSBUnit { get; }
		int GetData(int offset, int count, out int[] data);
	}
}
