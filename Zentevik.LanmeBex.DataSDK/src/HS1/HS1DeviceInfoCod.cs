/*
 * Builds HS1 device info from separate strings instead of a device record; the language field is
 * left unset.
 */
using System.Xml.Schema;

using Zentevik.LanmeBex.DataSDK.Impl;
using Zentevik.LanmeBex.DataSDK.Common;

namespace Zentevik.LanmeBex.DataSDK.HS1
{
    class HS1DeviceInfoCod : HS1DeviceInfo
    {
        public HS1DeviceInfoCod(string name, string model, string serial_num, string hw_ver, string sw_ver) {
            mDeviceName = name;
            mModel = model;
            mSerialNumber = serial_num;
            mHardwareVersion = hw_ver;
            mSoftwareVersion = sw_ver;
        }
    }
}
