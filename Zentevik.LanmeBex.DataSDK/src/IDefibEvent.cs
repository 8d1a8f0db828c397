/*
 * A monitor event that also carries a measurement list and BP3 items.
 */
namespace Zentevik.LanmeBex.DataSDK
{
	public interface IDefibEvent : IMonitorEvent
	{
		MeasurementCollection Measurements { get; }
		BP3Collection BP3s { get; }
	}
}
