/*
 * Tags EtCO2 trend values; it adds nothing to ITrending's members.
 */
namespace Zentevik.LanmeBex.DataSDK
{
	public interface IEtCO2Trending : ITrending
	{
	}
}
