using System.Collections.Generic;

namespace Zentevik.LanmeBex.DataSDK.Impl
{
	/// <summary>
	/// The start of segment events of a MonitorEventCollection, as it holds them at each access.
	/// </summary>
	internal class StartOfSegmentEventCollection
	{
		private readonly MonitorEventCollection mEvents;

		private StartOfSegmentEventCollection(MonitorEventCollection events)
		{
			mEvents = events;
		}

		public static explicit operator StartOfSegmentEventCollection(MonitorEventCollection events)
		{
			return new StartOfSegmentEventCollection(events);
		}

		private List<IStartOfSegmentEvent> Items
		{
			get { return mEvents.OfEventType<IStartOfSegmentEvent>(); }
		}

		public int Count
		{
			get { return Items.Count; }
		}

		public IStartOfSegmentEvent this[int index]
		{
			get { return Items[index]; }
		}
	}
}
