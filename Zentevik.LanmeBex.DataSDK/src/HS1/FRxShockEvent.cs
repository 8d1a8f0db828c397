/*
 * Builds an FRx shock event: the base HS1ShockEvent constructor first converts the raw impedance
 * to ohms, then the energy is looked up again in the FRx biphasic table instead of the HS1 one.
 */
namespace Zentevik.LanmeBex.DataSDK.HS1 {
    using Zentevik.LanmeBex.DataSDK.Common;
    using Zentevik.LanmeBex.DataSDK.ErXml;
    using Zentevik.LanmeBex.DataSDK.Impl;

    internal class FRxShockEvent : HS1ShockEvent {
        private readonly static FRxBiphasic biphasic = new FRxBiphasic();

        public FRxShockEvent(int shock_index, ushort impedance, bool is_pediatric) : base (shock_index, impedance, is_pediatric) {
            decimal joules;
            if (is_pediatric) {
                // mOhms was already set by the base constructor, including the 20-ohm pediatric
                // reduction; it stays 0 when the raw impedance was 0.
                joules = biphasic.PediatricEnergyLU(mOhms);
            }
            else {
                joules = biphasic.AdultEnergyLU(mOhms);
            }
            Energy = new Measurement(joules, MeasurementUnit.joules, MeasurementType.energy);
        }
    }
}
