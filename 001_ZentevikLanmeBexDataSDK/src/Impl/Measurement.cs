namespace Zentevik.LanmeBex.DataSDK.Impl
{
	public class Measurement : IMeasurement
	{
		public Measurement(decimal value, MeasurementUnit unit, MeasurementType type) { throw new NotImplementedYetException(); }
		public MeasurementType TypeOfMeasurement { get; }
		public decimal DecimalValue { get; }
		public string ToShortString() { throw new NotImplementedYetException(); }
	}
}
