/*
 * A list of ECG data segments that can be copied, or filtered into a new list of its own type.
 */
using System;
using System.Collections.Generic;

namespace Zentevik.LanmeBex.DataSDK
{
	public class ECGDataSegmentCollection : List<IECGDataSegment>
	{
		public ECGDataSegmentCollection()
		{
		}

		public ECGDataSegmentCollection(ECGDataSegmentCollection other) : base(other)
		{
		}

		/// <summary>
		/// The segments that match predicate, in collection order.
		/// </summary>
		public ECGDataSegmentCollection Select(Predicate<IECGDataSegment> predicate)
		{
			ECGDataSegmentCollection selected = new ECGDataSegmentCollection();
			// FindAll returns a plain List, so its items are copied into this type.
			selected.AddRange(FindAll(predicate));
			return selected;
		}
	}
}
