using System.IO;

namespace Zentevik.LanmeBex.DataSDK.FR2
{
	internal class FR2Event
	{
		public FR2Event(bool with_pediatric_pads) { throw new NotImplementedYetException(); }
		public MonitorEventCollection DecodeEvents(Stream ev_stream) { throw new NotImplementedYetException(); }
		public static int EDBT(byte[] ev_data) { throw new NotImplementedYetException(); }
	}
}
