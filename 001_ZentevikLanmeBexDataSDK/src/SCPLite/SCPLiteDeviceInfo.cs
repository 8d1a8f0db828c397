using Zentevik.LanmeBex.DataSDK.Impl;

namespace Zentevik.LanmeBex.DataSDK.SCPLite
{
	internal class SCPLiteDeviceInfo : DeviceInfo
	{
		public void SetSwVerison(string sw_version) { throw new NotImplementedYetException(); }
		public void SetHwVersion(ushort hw_version) { throw new NotImplementedYetException(); }
		public void SetLanguage(ushort char_set_code) { throw new NotImplementedYetException(); }
		public void SetSerialNumber(string serial_number) { throw new NotImplementedYetException(); }
		public void SetModelNumber(string model_number) { throw new NotImplementedYetException(); }
	}
}
