/*
 * Extends IDefibEvent with the Energy measurement of a charge.
 */
namespace Zentevik.LanmeBex.DataSDK
{
	public interface IChargeEvent : IDefibEvent
	{
		IMeasurement Energy { get; }
	}
}
