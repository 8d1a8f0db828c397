namespace Zentevik.LanmeBex.DataSDK.HS1
{
    /// <summary>
    /// Delivered energy of the FRx shock by patient impedance, from that device's published figures.
    /// </summary>
    internal class FRxBiphasic : HS1Biphasic
    {
        public FRxBiphasic()
            : base(new decimal[] { 128, 150, 155, 157, 159, 160, 158 }, new decimal[] { 43, 50, 52, 52, 53, 53, 52 })
        {
        }
    }
}
