/*
 * A shock event with its energy, impedance, shock index and AED-mode flag.
 */
namespace Zentevik.LanmeBex.DataSDK
{
	public interface IShockEvent : IDefibEvent
	{
		IMeasurement Energy { get; }
		IMeasurement Impedance { get; }
		int ShockIndex { get; }
		bool ModeAED { get; }
	}
}
