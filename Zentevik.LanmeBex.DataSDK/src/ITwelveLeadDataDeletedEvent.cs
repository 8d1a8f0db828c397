/*
 * Tags events in which twelve-lead data was deleted; it adds no members.
 */
namespace Zentevik.LanmeBex.DataSDK
{
	public interface ITwelveLeadDataDeletedEvent : IMonitorEvent
	{
	}
}
