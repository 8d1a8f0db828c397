/*
 * Holds device identity copied from a device info record, with checks for whether a device name
 * belongs to the HS1 family (HS1, HS1a, FRx, FRxa).
 */
using System;

using Zentevik.LanmeBex.DataSDK.Impl;
using Zentevik.LanmeBex.DataSDK.Common;

namespace Zentevik.LanmeBex.DataSDK.HS1
{
    internal class HS1DeviceInfo : DeviceInfo
    {
        public HS1DeviceInfo(DeviceInfoRecord dev_rec) {
            mDeviceName = dev_rec.DeviceId;
            mModel = dev_rec.ModelNum;
            mSerialNumber = dev_rec.SerialNum;
            mHardwareVersion = dev_rec.HwRev;
            mSoftwareVersion = dev_rec.CodeRev;
            mLanguage = dev_rec.Language;
        }

        protected HS1DeviceInfo() { }

        /// <summary>
        /// Exact case-insensitive match with no trimming, unlike IsOfDevice; "frxa" matches, " FRx"
        /// does not.
        /// </summary>
        public bool IsFRx {
            get {
                return string.Compare("FRx", mDeviceName, true) == 0 || string.Compare("FRxa", mDeviceName, true) == 0;
            }
        }

        public bool IsHS1 {
            get {
                return string.Compare("HS1", mDeviceName, true) == 0 || string.Compare("HS1a", mDeviceName, true) == 0;
            }
        }

        /// <summary>
        /// dev_info must not be null; its name is checked by the string overload.
        /// </summary>
        public static bool IsOfDevice(IDeviceInfo dev_info) {
            return IsOfDevice(dev_info.DeviceName);
        }

        /// <summary>
        /// Null gives false; surrounding whitespace is trimmed and case ignored, so " hs1a " is
        /// accepted.
        /// </summary>
        public static bool IsOfDevice(string device_name) {
            if (device_name != null) {
                device_name = device_name.Trim();
                return (
                        string.Compare("HS1", device_name, true) == 0 ||
                        string.Compare("HS1a", device_name, true) == 0 ||
                        string.Compare("FRx", device_name, true) == 0 ||
                        string.Compare("FRxa", device_name, true) == 0
                    );
            }
            return false;
        }
    }
}
