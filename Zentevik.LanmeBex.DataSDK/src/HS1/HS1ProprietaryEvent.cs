/*
 * Wraps a CDR system event type as an internal proprietary event; the event's name is written only
 * in research mode, after the base fields.
 */
namespace Zentevik.LanmeBex.DataSDK.HS1 {
    using System;
    using Zentevik.LanmeBex.DataSDK.Common;
    using Zentevik.LanmeBex.DataSDK.Impl;
    using Zentevik.LanmeBex.DataSDK.ErXml;

    internal class HS1ProprietaryEvent : ProprietaryEvent {
        private CdrSystemEventType mCdrEvent;

        public HS1ProprietaryEvent(CdrSystemEventType cdr_ev) {
            mCdrEvent = cdr_ev;
            IsInternalEvent = true;
        }

        public override void Serialize(IEvt evt) {
            base.Serialize(evt);
            if (InternalApi.ResearchMode) {
                evt.Add<String>("eventName", mCdrEvent.ToString());
            }
        }
    }
}
