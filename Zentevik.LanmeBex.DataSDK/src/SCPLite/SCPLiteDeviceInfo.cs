using Zentevik.LanmeBex.DataSDK.Impl;

namespace Zentevik.LanmeBex.DataSDK.SCPLite
{
	/// <summary>
	/// Device information filled in from the device id tag of an SCPLite incident information file.
	/// </summary>
	internal class SCPLiteDeviceInfo : DeviceInfo
	{
		public void SetSwVerison(string sw_version)
		{
			mSoftwareVersion = sw_version;
		}

		public void SetHwVersion(ushort hw_version)
		{
			mHardwareVersion = hw_version.ToString();
		}

		/// <summary>
		/// The device's character set code stands for its language.
		/// </summary>
		public void SetLanguage(ushort char_set_code)
		{
			mLanguage = char_set_code.ToString();
		}

		public void SetSerialNumber(string serial_number)
		{
			mSerialNumber = serial_number;
		}

		/// <summary>
		/// The model number also names the device.
		/// </summary>
		public void SetModelNumber(string model_number)
		{
			mModel = model_number;
			mDeviceName = model_number;
		}
	}
}
