namespace Zentevik.LanmeBex.DataSDK.Impl
{
	/// <summary>
	/// The data is not of the device that the loader handles.
	/// </summary>
	public class UncongenialException : LanmeBexException
	{
		public UncongenialException(string device, string reason)
			: base("Not a {0} case: {1}", device, reason)
		{
		}

		public UncongenialException(string device, IDeviceInfo device_info)
			: base("Not a {0} case: device {1}, model {2}", device,
				device_info == null ? "" : device_info.DeviceName, device_info == null ? "" : device_info.Model)
		{
		}
	}
}
