/*
 * Holds a monitor event as an epoch plus a millisecond offset, with an optional raw data block, a
 * type and a caption. Callers fill it through the SetEventData overloads, which must run before
 * Timestamp is read. The type can change only while it is unknown, and each accepted type also
 * decides whether the event counts as internal. Captions come lazily from the virtual
 * FormatCaption and are cached, and event names come from culture-aware resource managers shared
 * by all instances.
 */
using System;
using System.Resources;
using Zentevik.LanmeBex.DataSDK.ErXml;
using Zentevik.LanmeBex.DataSDK.Resources;


namespace Zentevik.LanmeBex.DataSDK.Impl
{
    /// <summary>
    /// This implements the <see cref="IMonitorEvent"/> interface, and doubles
    /// as the base class for proprietary monitor event classes.
    /// </summary>
    internal class MonitorEvent
        : IMonitorEvent
        , IMonitorEvent_Internal
    {
        /// <summary>
        /// Leaves the type unknown and the epoch at DateTime.MinValue until SetEventData is called.
        /// </summary>
        public MonitorEvent()
        {
        }

        /// <summary>
        /// Construct a MonitorEvent with a known type.
        /// </summary>
        public MonitorEvent(MonitorEventType t)
        {
            SetEventType(t);
        }

        #region rw data
        private int mMilliseconds;
        private System.DateTime mEpoch = DateTime.MinValue;
        private byte[] mData;
        private MonitorEventType mEventType = MonitorEventType.unknown;
        /// <summary>
        /// Recomputed on every accepted SetEventType, which overwrites any value assigned earlier
        /// through IsInternalEvent.
        /// </summary>
        private bool mIsInternalEvent = true;
        private string mCaption;
        #endregion


        /// <summary>
        /// Event type can be set only once, afterwards attempts to change it
        /// will be declined with a debug message.
        /// </summary>
        protected void SetEventType(MonitorEventType t)
        {
            // Any type is accepted while the type is still unknown, and the same type may be set
            // again; a different type after that is logged and ignored, so the first type sticks.
            if (mEventType != MonitorEventType.unknown && mEventType != t)
            {
                TraceLog.LogError("Program logic error, setting event to type {0} while it is already set to {1}", t, mEventType);
            }
            else
            {
                mEventType = t;
                // proprietary event types are considered to be non-internal.
                mIsInternalEvent = (IsOfInternalEventType(t) && !(this is IProprietaryEvent));
            }
        }
        
        /// <summary>
        ///  something that has been identified as an internal event type,
        /// not suitable for regular incident event display.
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        private static bool IsOfInternalEventType(MonitorEventType t)
        {
            // Exactly nine types count as internal, and unknown is among them, so an event whose
            // type was never set is treated as internal.
            switch (t)
            {
                case MonitorEventType.bufferFull:
                case MonitorEventType.endPreCharge:
                case MonitorEventType.unknown:
                case MonitorEventType.batteryLow:
                case MonitorEventType.startFullCharge:
                case MonitorEventType.startPreCharge:
                case MonitorEventType.shockDecision:
                case MonitorEventType.endFullCharge:
                case MonitorEventType.noShockDecision:
                    return true;

                default:
                    return false;
            }
        }
        #region IMonitorEvent Members

        // time of the event in milliseconds from the epoch
        public int Milliseconds
        {
            get { return mMilliseconds; }
        }

        // real time
        public System.DateTime Timestamp
        {
            get
            {
                // Validity depends only on the epoch; the millisecond offset is not checked.
                if (!TimestampIsValid)
                {
                    Exception e = new ApplicationException("Incident time not set");
                    TraceLog.LogException(e);
                    throw e;
                }

                // The offset may be negative, as with continued-use events, which puts the
                // timestamp before the epoch.
                return mEpoch.AddMilliseconds(Milliseconds);
            }
        }

        public bool TimestampIsValid
        {

            get
            {
                return (!IncidentCase.TimeIsInvalid(mEpoch));
            }
        }

        // internal state info
        public byte[] InternalData
        {
            // Always null; data passed to SetEventData is kept in mData but not exposed here.
            get {return null; }
        }

        // Semantics of MonitorEvent type
        public virtual MonitorEventType TypeOfEvent
        {
            get { return mEventType; }
        }

        public string Caption
        {
            get
            {
                // Built once on the first read through the virtual FormatCaption; a caption set
                // earlier through SetCaptionString takes precedence, and setting null makes the
                // next read rebuild it.
                if (mCaption == null)
                {
                    SetCaptionString(FormatCaption());
                }
                return mCaption;
            }
        }

        #endregion
        #region IMonitorEvent_Internal

        /// <summary>
        /// This overload leaves the stored data and the type as they were.
        /// </summary>
        public void SetEventData(DateTime epoch, int event_time)
        {
            mEpoch = epoch;
            mMilliseconds = event_time;
        }

        public void SetEventData(DateTime epoch, int event_time, byte[] data)
        {
            mEpoch = epoch;
            mMilliseconds = event_time;
            mData = data;
        }

        public void SetEventData(DateTime epoch, int event_time, byte[] data, MonitorEventType ev_type)
        {
            SetEventData(epoch, event_time, data);
            SetEventType(ev_type);
        }

        public void SetEventData(DateTime epoch, int event_time, byte[] data, string ev_type)
        {
            MonitorEventType ev_type_index = MonitorEventType.unknown;

            try
            {
                // The name is matched case-insensitively. A failed parse leaves unknown, and on an
                // event whose type is already set, SetEventType logs that and keeps the old type.
                ev_type_index = (MonitorEventType)Enum.Parse(typeof(MonitorEventType), ev_type, true);
            }
            catch (Exception)
            {
                // whatever went wrong, the index default to 0, which is unknownevent
            }

            SetEventData(epoch, event_time, data, ev_type_index);
        }

        public void SetCaptionString(string caption)
        {
            mCaption = caption;
        }

        #endregion
        #region data accessors

        public bool IsInternalEvent
        {
            get { return mIsInternalEvent; }
            // A value set here lasts only until the next accepted SetEventType.
            set { mIsInternalEvent = value; }
        }

        public DateTime Epoch
        {
            get { return mEpoch; }
        }

        public string MonitorEventName
        {
            get { return sEventNameRscMgr.GetString(mEventType.ToString()); }
        }

        public string CaptionFormatString
        {
            get
            {
                string event_name = mEventType.ToString();
                string caption_format;

                // If there's no formatstring for "case_event.cod_CaptionFormatString", use "MonitorEventName"
                caption_format = sCaptionFormatStringRscMgr.GetStringNoDefault(event_name);
                // Event types that have no caption format resource fall back to their plain name
                // resource.
                if (caption_format == null)
                {
                    caption_format =  sEventNameRscMgr.GetString(event_name);
                }
            
                return caption_format;
            }
        }

        public virtual string FormatCaption()
        {
            return MonitorEventName;
        }
        #endregion

        public virtual void Serialize(IEvt evt)
        {
        }
		
		#region utilities
		public static bool NotInternalEvent(IMonitorEvent ev)
		{
            MonitorEvent e = ev as MonitorEvent;
            // Null, and events not derived from MonitorEvent, count as not internal.
            return ((e == null) || (!e.IsInternalEvent));
		}
		#endregion

        // Resource managers to support automatic culture based translation
        private static RM sEventNameRscMgr = new EventNameRM();
        /// <summary>
        /// Static, so every event shares these two resource managers.
        /// </summary>
        private static RM sCaptionFormatStringRscMgr = new EventCaptionFormatStringRM();
	}
}
