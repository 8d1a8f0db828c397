/*
 * Tags events in which twelve-lead data was acquired; it adds no members.
 */
namespace Zentevik.LanmeBex.DataSDK
{
	public interface ITwelveLeadDataAcquiredEvent : IMonitorEvent
	{
	}
}
