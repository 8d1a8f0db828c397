/*
 * Internal contract letting a monitor event return an anonymized IMonitorEvent.
 */
namespace Zentevik.LanmeBex.DataSDK.Impl
{
    internal interface IAnonymizableEvent
    {
        Zentevik.LanmeBex.DataSDK.IMonitorEvent Anonymized();

    }
}
