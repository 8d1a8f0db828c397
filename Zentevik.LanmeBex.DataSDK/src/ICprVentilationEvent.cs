/*
 * A CPR ventilation event that carries two measurements, Dt and Dz.
 */
namespace Zentevik.LanmeBex.DataSDK
{
	public interface ICprVentilationEvent : IMonitorEvent
	{
		IMeasurement Dt { get; }
		IMeasurement Dz { get; }
	}
}
