namespace Zentevik.LanmeBex.DataSDK.Impl
{
	/// <summary>
	/// A value with its unit and what it measures.
	/// </summary>
	public class Measurement : IMeasurement
	{
		public Measurement(decimal value, MeasurementUnit unit, MeasurementType type)
		{
			DecimalValue = value;
			Unit = unit;
			TypeOfMeasurement = type;
		}

		public MeasurementType TypeOfMeasurement { get; }
		public decimal DecimalValue { get; }
		public MeasurementUnit Unit { get; }

		/// <summary>
		/// The value and its unit, e.g. "150 joules".
		/// </summary>
		public string ToShortString()
		{
			return string.Format("{0} {1}", DecimalValue, Unit);
		}
	}
}
