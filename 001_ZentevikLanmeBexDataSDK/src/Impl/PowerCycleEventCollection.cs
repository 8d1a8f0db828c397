using System.Collections.Generic;

namespace Zentevik.LanmeBex.DataSDK.Impl
{
	internal class PowerCycleEventCollection : IEnumerable<IPowerCycleEvent>
	{
		public static explicit operator PowerCycleEventCollection(MonitorEventCollection events) { throw new NotImplementedYetException(); }
		public int FirstAfter(int msec) { throw new NotImplementedYetException(); }
		public IPowerCycleEvent this[int index] { get { throw new NotImplementedYetException(); } }
		public IEnumerator<IPowerCycleEvent> GetEnumerator() { throw new NotImplementedYetException(); }
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { throw new NotImplementedYetException(); }
	}
}
