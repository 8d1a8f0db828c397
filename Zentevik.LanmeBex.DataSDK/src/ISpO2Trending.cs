/*
 * Tags SpO2 trend values; it adds nothing to ITrending's members.
 */
namespace Zentevik.LanmeBex.DataSDK
{
	public interface ISpO2Trending : ITrending
	{
	}
}
