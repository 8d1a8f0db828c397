using Zentevik.LanmeBex.DataSDK.Impl;

namespace Zentevik.LanmeBex.DataSDK.HS1
{
    /// <summary>
    /// Pad contact and impedance range decisions of the patient signal module: low impedance is
    /// good contact, high impedance bad contact, and a Z-range record switches the range the
    /// impedance data that follows is scaled with.
    /// </summary>
    internal class PsmDecisionEvent : MonitorEvent
    {
        private ZRangeType? mZRange;

        public PsmDecisionEvent(HS1_PsmDecision psm)
        {
            switch (psm.EventName)
            {
                case HS1EventTypes.EVENT_PSM_LOW_IMPEDANCE:
                    SetEventType(MonitorEventType.goodContact);
                    break;
                case HS1EventTypes.EVENT_PSM_HIGH_IMPEDANCE:
                    SetEventType(MonitorEventType.badContact);
                    break;
                case HS1EventTypes.EVENT_PSM_ZRANGE_LOW:
                    mZRange = ZRangeType.Low;
                    break;
                case HS1EventTypes.EVENT_PSM_ZRANGE_MID:
                    mZRange = ZRangeType.Mid;
                    break;
                case HS1EventTypes.EVENT_PSM_ZRANGE_HI:
                    mZRange = ZRangeType.Hi;
                    break;
            }
            if (mZRange != null)
            {
                SetEventType(MonitorEventType.zRangeChange);
                IsInternalEvent = true;
            }
        }

        /// <summary>
        /// The range a Z-range record switches to; null for other decisions.
        /// </summary>
        public ZRangeType? ZRange
        {
            get
            {
                return mZRange;
            }
        }

        public static bool SelectZRangeChangeEvent(IMonitorEvent ev)
        {
            PsmDecisionEvent psm = ev as PsmDecisionEvent;
            return psm != null && psm.ZRange != null;
        }
    }
}
