/*
 * Declares no members, so it works only as a type.
 */
namespace Zentevik.LanmeBex.DataSDK
{
	public interface IBP3
	{
	}
}
