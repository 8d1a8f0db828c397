using Zentevik.LanmeBex.DataSDK.Util;

namespace Zentevik.LanmeBex.DataSDK.Impl
{
    /// <summary>
    /// Adds nothing to TwelveLeadDataEvent; only its type tells an acquired recording apart from a
    /// deleted one.
    /// </summary>
    internal class TwelveLeadDataAcquiredEvent : TwelveLeadDataEvent, ITwelveLeadDataAcquiredEvent
    {

        /// <summary>
        /// Constructor for object initialization.
        /// </summary>
        /// <param name="filename">The name of the xml file containing the data.</param>
        public TwelveLeadDataAcquiredEvent(MonitorEventType evt_type, string filename)
            : base(evt_type, filename)
        { }
    }
}
