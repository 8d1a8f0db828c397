/*
 * Exposes six protected string fields as read-only properties. Only a subclass can assign them,
 * and each property returns its field unchanged, so a field that no subclass sets reads as null
 * through IDeviceInfo.
 */
namespace Zentevik.LanmeBex.DataSDK.Impl
{
	/// <summary>
	/// Identity of the recording device; the device families fill in the fields.
	/// </summary>
	public class DeviceInfo : IDeviceInfo
	{
		protected string mDeviceName;
		protected string mModel;
		protected string mSerialNumber;
		protected string mHardwareVersion;
		protected string mSoftwareVersion;
		protected string mLanguage;

		public string Model
		{
			get { return mModel; }
		}

		public string DeviceName
		{
			get { return mDeviceName; }
		}

		public string SerialNumber
		{
			get { return mSerialNumber; }
		}

		public string HardwareVersion
		{
			get { return mHardwareVersion; }
		}

		public string SoftwareVersion
		{
			get { return mSoftwareVersion; }
		}

		public string Language
		{
			get { return mLanguage; }
		}
	}
}
