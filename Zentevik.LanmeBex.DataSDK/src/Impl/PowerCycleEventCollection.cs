using System.Collections.Generic;

namespace Zentevik.LanmeBex.DataSDK.Impl
{
	/// <summary>
	/// The power cycle events of a MonitorEventCollection, as it holds them at each access.
	/// </summary>
	internal class PowerCycleEventCollection : IEnumerable<IPowerCycleEvent>
	{
		private readonly MonitorEventCollection mEvents;

		private PowerCycleEventCollection(MonitorEventCollection events)
		{
			mEvents = events;
		}

		public static explicit operator PowerCycleEventCollection(MonitorEventCollection events)
		{
			return new PowerCycleEventCollection(events);
		}

		private List<IPowerCycleEvent> Items
		{
			get { return mEvents.OfEventType<IPowerCycleEvent>(); }
		}

		/// <summary>
		/// The index of the earliest power cycle event after msec, or -1.
		/// </summary>
		public int FirstAfter(int msec)
		{
			return MonitorEventCollection.FirstAfter(Items, msec);
		}

		public IPowerCycleEvent this[int index]
		{
			get { return Items[index]; }
		}

		public IEnumerator<IPowerCycleEvent> GetEnumerator()
		{
			return Items.GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
