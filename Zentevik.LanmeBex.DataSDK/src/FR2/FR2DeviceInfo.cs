using System;

namespace Zentevik.LanmeBex.DataSDK.FR2
{
    /// <summary>
    /// A library of device specific information
    /// </summary>
    internal static class FR2DeviceInfo
    {
        /// <summary>
        /// Compare if given IDeviceInfo object values is identified as FR2
        /// </summary>
        /// <param name="dev_info">IDeviceInfo object</param>
        /// <returns> true if its valid and of FR2</returns>
        public static bool IsOfDevice( IDeviceInfo dev_info)
        {
            return IsOfDevice(dev_info.Model);
        }

        /// <summary>
        /// Compare if given device model is FR2
        /// </summary>
        /// <param name="model">device model</param>
        /// <returns> true if its valid and of FR2</returns>
        public static bool IsOfDevice(string model)
        {
            if (model != null)
            {
                // Case-insensitive after trimming, so " fr2 " also matches; null never matches.
                return (0 == String.Compare("FR2", model.Trim(), true));
            }
            return false;
        }
    }
}
