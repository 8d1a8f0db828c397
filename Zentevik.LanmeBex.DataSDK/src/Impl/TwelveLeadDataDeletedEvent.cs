using Zentevik.LanmeBex.DataSDK.Util;

namespace Zentevik.LanmeBex.DataSDK.Impl
{
    /// <summary>
    /// An event raised by a monitor containing an identifier of an ECG data file.
    /// </summary>
    internal class TwelveLeadDataDeletedEvent : TwelveLeadDataEvent, ITwelveLeadDataDeletedEvent
    {

        /// <summary>
        /// Constructor for object initialization.
        /// </summary>
        /// <param name="filename">The name of the xml file containing the data.</param>
        public TwelveLeadDataDeletedEvent(MonitorEventType evt_type, string filename)
            : base(evt_type, filename)
        { }

    }
}
