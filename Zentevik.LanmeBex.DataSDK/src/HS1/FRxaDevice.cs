namespace Zentevik.LanmeBex.DataSDK.HS1
{
    /// <summary>
    /// FRx family wireless raw interface device; the configuration exchange comes from
    /// HS1BaseDevice.
    /// </summary>
    public class FRxaDevice : HS1BaseDevice
    {
        public FRxaDevice()
        {
        }

        public override string DeviceName
        {
            get
            {
                return "Lanmebex FRxa";
            }
        }
    }
}
