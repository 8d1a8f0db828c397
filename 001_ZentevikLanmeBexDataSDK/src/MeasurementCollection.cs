using System.Collections.Generic;

namespace Zentevik.LanmeBex.DataSDK
{
	public class MeasurementCollection : List<IMeasurement>
	{
		public MeasurementCollection() { throw new NotImplementedYetException(); }
		public MeasurementCollection(MeasurementCollection other) { throw new NotImplementedYetException(); }
		public void Add(MeasurementCollection other) { throw new NotImplementedYetException(); }
	}
}
