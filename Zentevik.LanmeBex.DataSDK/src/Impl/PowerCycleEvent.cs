namespace Zentevik.LanmeBex.DataSDK.Impl
{
    /// <summary>
    /// This implements the <see cref="IPowerCycleEvent"/> interface.
    /// </summary>
    internal class PowerCycleEvent 
                    : MonitorEvent
                    , IPowerCycleEvent
    {
        /// <summary>
        /// The type is fixed at construction since SetEventType accepts only one known type.
        /// </summary>
        public PowerCycleEvent(MonitorEventType t)
            : base(t)
        {
        }
    }
}
