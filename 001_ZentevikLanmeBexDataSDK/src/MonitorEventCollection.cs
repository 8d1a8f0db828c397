using System;
using System.Collections.Generic;

namespace Zentevik.LanmeBex.DataSDK
{
	public class MonitorEventCollection : List<IMonitorEvent>
	{
		public MonitorEventCollection() { throw new NotImplementedYetException(); }
		public MonitorEventCollection Select(Predicate<IMonitorEvent> predicate) { throw new NotImplementedYetException(); }
		public MonitorEventCollection Select(MonitorEventType[] types) { throw new NotImplementedYetException(); }
		public int LastBefore(int msec) { throw new NotImplementedYetException(); }
	}
}
