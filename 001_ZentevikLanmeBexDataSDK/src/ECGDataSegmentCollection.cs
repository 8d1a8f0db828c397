using System;
using System.Collections.Generic;

namespace Zentevik.LanmeBex.DataSDK
{
	public class ECGDataSegmentCollection : List<IECGDataSegment>
	{
		public ECGDataSegmentCollection() { throw new NotImplementedYetException(); }
		public ECGDataSegmentCollection(ECGDataSegmentCollection other) { throw new NotImplementedYetException(); }
		public ECGDataSegmentCollection Select(Predicate<IECGDataSegment> predicate) { throw new NotImplementedYetException(); }
	}
}
