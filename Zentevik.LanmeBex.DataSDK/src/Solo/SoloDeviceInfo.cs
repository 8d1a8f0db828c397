/*
 * Recognises this device by name: a trimmed, case-insensitive match against "CPR meter"; null
 * never matches.
 */
using System;

namespace Zentevik.LanmeBex.DataSDK.Solo
{
    static class SoloDeviceInfo
    {
        public static bool IsOfDevice(string device_name)
        {
            return device_name != null 
                    && String.Compare(device_name.Trim(), "CPR meter", true) == 0;

        }
    }
}
