using System.Collections.Generic;

namespace Zentevik.LanmeBex.DataSDK.Impl
{
	/// <summary>
	/// The shock events of a MonitorEventCollection, as it holds them at each access.
	/// </summary>
	internal class ShockEventCollection
	{
		private readonly MonitorEventCollection mEvents;

		private ShockEventCollection(MonitorEventCollection events)
		{
			mEvents = events;
		}

		public static explicit operator ShockEventCollection(MonitorEventCollection events)
		{
			return new ShockEventCollection(events);
		}

		private List<IShockEvent> Items
		{
			get { return mEvents.OfEventType<IShockEvent>(); }
		}

		/// <summary>
		/// The index of the earliest shock after msec, or -1.
		/// </summary>
		public int FirstAfter(int msec)
		{
			return MonitorEventCollection.FirstAfter(Items, msec);
		}

		public IShockEvent this[int index]
		{
			get { return Items[index]; }
		}
	}
}
