/*
 * Base class for generic proprietary monitor events. The parameterless constructor uses
 * MonitorEventType.ProprietaryEvent, while subclasses may pass another type.
 */
using System.Collections.Specialized; // for StringDictionary
using Zentevik.LanmeBex.DataSDK.Common;
using Zentevik.LanmeBex.DataSDK.ErXml;

namespace Zentevik.LanmeBex.DataSDK.Impl {
    /// <summary>
    /// for generic proprietary event
    /// </summary>
    internal class ProprietaryEvent : MonitorEvent, IProprietaryEvent {

        public ProprietaryEvent(MonitorEventType ev_type) : base(ev_type) {
        }

        public ProprietaryEvent() : this(MonitorEventType.ProprietaryEvent) {
        }
    }
}
