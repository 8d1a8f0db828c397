using System.Net.Sockets;

using Zentevik.LanmeBex.DataSDK.Impl;
using Zentevik.LanmeBex.DataSDK.Common;
using Zentevik.LanmeBex.DataSDK.IrDA;

namespace Zentevik.LanmeBex.DataSDK.HS1 {
    /// <summary>
    /// HS1Device is HS1 family wireless raw interface data class
    /// </summary>
    public class HS1Device : HS1BaseDevice
    {
        private static string sDeviceName;
        static HS1Device() {
            // Default name, replaced when the application setting below is present; the value is
            // fixed for the life of the process.
            sDeviceName = "Lanmebex HS1";
            // Below allows "poor man's" device customization of the reported device name
            // through the application configuration.
            string name = AppConfigUtil.GetAppSetting("Zentevik.LanmeBex.DeviceSDK.HS1.HS1Device.DeviceName");
            // An empty setting still replaces the name; only a missing setting keeps the default.
            if (name != null) {
                TraceLog.LogNoFilter("HS1 Device name overriden to '{0}'", name);
                sDeviceName = name;
            }
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public HS1Device() {}

        /// <summary>
        /// Overide the DevieName with "Lanmebex HS1"
        /// </summary>
        public sealed override string DeviceName {
            get {
                return sDeviceName;
            }
        }

        /// <summary>
        /// Same value as DeviceName, reachable without an instance for matching devices found by
        /// infrared discovery.
        /// </summary>
        public static string IrDADeviceName {
            get {
                return sDeviceName;
            }
        }
    }
}
