/*
 * Tags pulse-rate trend values; it adds nothing to ITrending's members.
 */
namespace Zentevik.LanmeBex.DataSDK
{
	public interface IPulseRateTrending : ITrending
	{
	}
}
