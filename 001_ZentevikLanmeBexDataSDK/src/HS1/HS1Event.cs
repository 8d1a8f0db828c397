using System;
using System.IO;

namespace Zentevik.LanmeBex.DataSDK.HS1
{
	internal class HS1Event
	{
		protected uint mPowerOnTime;
		public HS1Event(bool is_FRx) { throw new NotImplementedYetException(); }
		public MonitorEventCollection DecodeEvents(Stream ev_stream) { throw new NotImplementedYetException(); }
		public DateTime Epoch { get; }
		protected virtual bool factory(RecordHeader cdr_header, byte[] ev_data) { throw new NotImplementedYetException(); }
	}
}
