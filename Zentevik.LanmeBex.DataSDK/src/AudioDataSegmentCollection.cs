/*
 * A list of audio data segments that adds nothing to List's own members.
 */
using System.Collections.Generic;

namespace Zentevik.LanmeBex.DataSDK
{
	public class AudioDataSegmentCollection : List<IAudioDataSegment>
	{
	}
}
