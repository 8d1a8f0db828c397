/*
 * Internal setup contract for monitor events. The SetEventData overloads store an epoch and an
 * integer event time, optionally with raw bytes and a type given as an enum or a string. Captions
 * can then be set or formatted, and the event written to an IEvt.
 */
using Zentevik.LanmeBex.DataSDK.ErXml;

namespace Zentevik.LanmeBex.DataSDK.Impl
{
    internal interface IMonitorEvent_Internal
    {
        void SetEventData(System.DateTime epoch, int event_time);
        void SetEventData(System.DateTime epoch, int event_time, byte[] data);
        void SetEventData(System.DateTime epoch, int event_time, byte[] data, Zentevik.LanmeBex.DataSDK.MonitorEventType ev_type);
        void SetEventData(System.DateTime epoch, int event_time, byte[] data, string ev_type);
        void SetCaptionString(string caption);
        bool IsInternalEvent { get; set; }
        System.DateTime Epoch { get; }

        string MonitorEventName
        {   
            get;
        }
        string FormatCaption();
        void Serialize(IEvt evt);
    }
}
