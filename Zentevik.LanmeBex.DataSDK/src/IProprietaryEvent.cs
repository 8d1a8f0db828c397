/*
 * Tags proprietary monitor events; it adds nothing to IMonitorEvent's members.
 */
namespace Zentevik.LanmeBex.DataSDK
{
	public interface IProprietaryEvent : IMonitorEvent
	{
	}
}
