/*
 * Tags power-cycle monitor events; it adds nothing to IMonitorEvent's members.
 */
namespace Zentevik.LanmeBex.DataSDK
{
	public interface IPowerCycleEvent : IMonitorEvent
	{
	}
}
