/*
 * Exposes a routing header as a raw byte array.
 */
namespace Zentevik.LanmeBex.DataSDK
{
	public interface IRoutingData
	{
		byte[] RoutingHeader { get; }
	}
}
