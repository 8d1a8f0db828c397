/*
 * Decides whether a device model name denotes an XL-family device.
 */
namespace Zentevik.LanmeBex.DataSDK.XL
{
	using System;


	/// <summary>
	/// Static class of XL device information infomation.
	/// </summary>
	internal static class XLDeviceInfo
	{
        public static bool IsOfDevice(IDeviceInfo dev_info)
        {
            return IsOfDevice(dev_info.Model);
        }
        /// <summary>
        /// Trims the model, then compares it case-insensitively with three accepted names; a null
        /// model gives false.
        /// </summary>
        public static bool IsOfDevice(string model)
        {
            if (model != null)
            {
                model = model.Trim();
                return string.Compare("Heartstream XL", model, true) == 0 ||
                        string.Compare("Semi-AED", model, true) == 0 ||
                        string.Compare("Heartstream XLT", model, true) == 0;
            }
            return false;
        }
	}
}
