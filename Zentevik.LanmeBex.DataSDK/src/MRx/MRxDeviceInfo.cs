using System;
using Zentevik.LanmeBex.DataSDK;

namespace Zentevik.LanmeBex.DataSDK.MRx
{
	internal static class MRxDeviceInfo
	{
		/// <summary>
		/// Returns a boolean indicating if the deviceData represents an MRx case.
		/// </summary>
		/// <param name="device_name"> "deviceData/deviceInfo/deviceName from a device's Index.xml file.</param>
		/// <returns>
		/// true if this deviceData is an MRx case, false otherwise.
		/// </returns>
		public static bool IsOfDevice(string device_name)
		{
			// Null returns false. The match ignores case and surrounding whitespace, so " lanmeBex
			// mrx " counts.
			return device_name != null && String.Compare(device_name.Trim(), "LanmeBex MRx", true) == 0;
		}
	}
}
