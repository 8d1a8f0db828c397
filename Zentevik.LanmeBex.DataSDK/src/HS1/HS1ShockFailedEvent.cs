/*
 * Records a failed-shock defibrillator event whose raw error code is written only in research
 * mode.
 */
namespace Zentevik.LanmeBex.DataSDK.HS1 {
    using Zentevik.LanmeBex.DataSDK.Common;
    using Zentevik.LanmeBex.DataSDK.ErXml;
    using Zentevik.LanmeBex.DataSDK.Impl;

    internal class HS1ShockFailedEvent : DefibEvent {
        private ushort mErrorCode;

        public HS1ShockFailedEvent(ushort error_code) : base(MonitorEventType.ShockFailed) {
            mErrorCode = error_code;
        }

        public override void Serialize(IEvt evt) {
            base.Serialize(evt);
            if (InternalApi.ResearchMode) {
                evt.Add<ushort>("errorCode", mErrorCode);
            }
        }
    }
}
