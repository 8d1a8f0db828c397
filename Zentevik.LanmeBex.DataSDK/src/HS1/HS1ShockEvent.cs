/*
 * Builds an HS1 shock event from a raw impedance value. It converts the value to ohms with integer
 * arithmetic, subtracts 20 more ohms for pediatric shocks, and looks up the delivered energy in
 * the HS1 biphasic table. The patient category is written out as ptPediatric or ptAdult.
 */
namespace Zentevik.LanmeBex.DataSDK.HS1 {
    using Zentevik.LanmeBex.DataSDK.Common;
    using Zentevik.LanmeBex.DataSDK.Impl;
    using Zentevik.LanmeBex.DataSDK.ErXml;

    internal class HS1ShockEvent : ShockEvent {
        private uint mPatientImpedance;
        /// <summary>
        /// Protected so that FRxShockEvent can reuse the converted ohms for its own energy lookup.
        /// </summary>
        protected int mOhms = 0;
        private bool mIsPediatric;
        private readonly static HS1Biphasic biphasic = new HS1Biphasic();


        public HS1ShockEvent(int shock_index, ushort impedance, bool is_pediatric) : base(MonitorEventType.Shock, shock_index, true) {
            mPatientImpedance = impedance;
            mIsPediatric = is_pediatric;

            if (impedance != 0) { // In case of failed joule
                // Integer division: a raw value of 7700 gives 7700 / 77 - 10 = 90 ohms, and 70
                // ohms after the pediatric step. A raw value of 7699 gives 99 - 10 = 89.
                mOhms = impedance / 77 - 10; // [ohms] HS1 CR v2.9.0.0 P5-16 page 3-42

                decimal joules;
                if (is_pediatric) {
                    mOhms -= 20; // // [ohms] HS1 CR v2.9.0.0 P5-16 page A-18 for pediatrics bones we subtract ...
                    joules = biphasic.PediatricEnergyLU(mOhms);
                }
                else {
                    joules = biphasic.AdultEnergyLU(mOhms);
                }

                // Energy and impedance are set only for positive ohms. A raw value of 770 gives 0
                // ohms, so neither value is recorded.
                if (mOhms > 0) {
                    Energy = new Measurement(joules, MeasurementUnit.joules, MeasurementType.energy);
                    Impedance = new Measurement(mOhms, MeasurementUnit.ohms, MeasurementType.ptImpedance);
                }
            }
        }

        public override void Serialize(IEvt evt) {
            base.Serialize(evt);
            if (mIsPediatric) {
                evt.Add("ptPediatric");
            }
            else {
                evt.Add("ptAdult");
            }
        }
    }
}
