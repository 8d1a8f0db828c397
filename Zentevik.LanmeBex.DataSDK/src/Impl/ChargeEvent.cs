/*
 * Charge event that holds one energy measurement, defaulting to zero joules when none is supplied,
 * and adds it after the base event data when serialized and into its caption.
 */
using System;

namespace Zentevik.LanmeBex.DataSDK.Impl
{
    internal class ChargeEvent : DefibEvent,
        Zentevik.LanmeBex.DataSDK.IChargeEvent
    {
        public ChargeEvent(MonitorEventType t, Measurement val) : base(t)
        {
            // A null value becomes zero joules here, so Energy and FormatCaption can dereference
            // mEnergy without a null check.
            if (val == null)
            {
                mEnergy = new Measurement(0, MeasurementUnit.joules, MeasurementType.energy);
            }
            else
            {
                mEnergy = val;
            }
        }
        public ChargeEvent(MonitorEventType t) :
            this(t, null)
        {
        }
        private Measurement mEnergy;

        public IMeasurement Energy
        {
            get { return mEnergy; }
        }
        public override void Serialize(Zentevik.LanmeBex.DataSDK.ErXml.IEvt evt)
        {
            // The base event's data is written before the energy measurement.
            base.Serialize(evt);
            if (mEnergy != null)
                evt.Add(mEnergy);
        }

        public override string FormatCaption()
        {
            // Fills the inherited CaptionFormatString with the energy's short string form.
            return String.Format( CaptionFormatString, mEnergy.ToShortString() );
        }
    }
}
