/*
 * A decimal value together with its unit and its measurement type.
 */
namespace Zentevik.LanmeBex.DataSDK
{
	public interface IMeasurement
	{
		MeasurementType TypeOfMeasurement { get; }
		decimal DecimalValue { get; }
		MeasurementUnit Unit { get; }
	}
}
