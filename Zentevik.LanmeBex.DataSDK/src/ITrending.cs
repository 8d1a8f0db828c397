/*
 * One trend value: a measurement stamped with a time in milliseconds.
 */
namespace Zentevik.LanmeBex.DataSDK
{
	public interface ITrending
	{
		int Milliseconds { get; }
		IMeasurement Value { get; }
	}
}
