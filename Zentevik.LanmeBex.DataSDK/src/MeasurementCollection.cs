/*
 * A list of measurements; both the copy constructor and Add(MeasurementCollection) append every
 * item of another collection.
 */
using System.Collections.Generic;

namespace Zentevik.LanmeBex.DataSDK
{
	public class MeasurementCollection : List<IMeasurement>
	{
		public MeasurementCollection()
		{
		}

		public MeasurementCollection(MeasurementCollection other) : base(other)
		{
		}

		public void Add(MeasurementCollection other)
		{
			AddRange(other);
		}
	}
}
