namespace Zentevik.LanmeBex.DataSDK.HS1
{
	public abstract class HS1BaseDevice
	{
		protected string mDeviceSerialNumber;
		protected CommErrorCode GetConfigurationFromDevice(out HS1ConfigurationBase config) { throw new NotImplementedYetException(); }
		protected CommErrorCode SetConfigurationToDevice(HS1ConfigurationBase config) { throw new NotImplementedYetException(); }
		public virtual string DeviceName { get; }
		public virtual string SerialNumber { get; set; }
	}
}
