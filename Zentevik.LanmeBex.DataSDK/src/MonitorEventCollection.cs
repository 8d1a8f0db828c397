using System;
using System.Collections.Generic;
using System.Linq;

namespace Zentevik.LanmeBex.DataSDK
{
	/// <summary>
	/// The events of a case. The typed views of Impl (power cycles, segment starts, shocks) are
	/// taken from it with an explicit cast and always show its current content.
	/// </summary>
	public class MonitorEventCollection : List<IMonitorEvent>
	{
		public MonitorEventCollection()
		{
		}

		/// <summary>
		/// The events that match predicate, in collection order.
		/// </summary>
		public MonitorEventCollection Select(Predicate<IMonitorEvent> predicate)
		{
			MonitorEventCollection selected = new MonitorEventCollection();
			selected.AddRange(FindAll(predicate));
			return selected;
		}

		/// <summary>
		/// The events of any of types, in collection order.
		/// </summary>
		public MonitorEventCollection Select(MonitorEventType[] types)
		{
			return Select(ev => Array.IndexOf(types, ev.TypeOfEvent) >= 0);
		}

		/// <summary>
		/// Orders the events by time; events of the same time keep their order.
		/// </summary>
		public new void Sort()
		{
			List<IMonitorEvent> sorted = this.OrderBy(ev => ev.Milliseconds).ToList();
			Clear();
			AddRange(sorted);
		}

		/// <summary>
		/// The index of the latest event before msec (the later one of equal times), or -1.
		/// </summary>
		public int LastBefore(int msec)
		{
			int found = -1;
			for (int i = 0; i < Count; i++)
			{
				if (this[i].Milliseconds < msec && (found == -1 || this[i].Milliseconds >= this[found].Milliseconds))
				{
					found = i;
				}
			}
			return found;
		}

		/// <summary>
		/// The index in events of the earliest event after msec (the first one of equal times), or -1.
		/// </summary>
		internal static int FirstAfter<T>(IList<T> events, int msec) where T : IMonitorEvent
		{
			int found = -1;
			for (int i = 0; i < events.Count; i++)
			{
				if (events[i].Milliseconds > msec && (found == -1 || events[i].Milliseconds < events[found].Milliseconds))
				{
					found = i;
				}
			}
			return found;
		}

		/// <summary>
		/// The events that are a T, in collection order.
		/// </summary>
		internal List<T> OfEventType<T>() where T : IMonitorEvent
		{
			return this.OfType<T>().ToList();
		}
	}
}
