/*
 * Rate-limits IrDA discovery scans for HS1 devices. When throttling is enabled, a timer signals an
 * auto-reset event once per period. Each scan consumes one signal before discovering, so scans run
 * at most about once per period. With throttling disabled, scans run immediately.
 */
using System.Net.Sockets;
using System;
using System.Threading;
using Zentevik.LanmeBex.DataSDK.Impl;
using Zentevik.LanmeBex.DataSDK.IrDA;
using Zentevik.LanmeBex.DataSDK.Common;

namespace Zentevik.LanmeBex.DataSDK.HS1
{
    /// <summary>
    /// HS1DeviceScanner to scan HS1/HS1a
    /// </summary>
    static class HS1DeviceScanner
    {
        private const int DefaultThrottleTime  =  3000;
        private const int ThrottleTimeoutTime  = 30000;

        // Lower bound of the throttle time = 1000 ms (1 second)
        private const int ThrottleMinTime      =  1000;
        // Upper bound of the throttle time = 20000 ms (20 seconds)
        private const int ThrottleMaxTime      = 20000;

        static AutoResetEvent mGatingEvent;
        static Timer mTimer;

        static HS1DeviceScanner() {
            string throttle_on = AppConfigUtil.GetAppSetting("Zentevik.LanmeBex.DataSDK.HS1.HS1DeviceScanner.Throttle","true");
            // Only the exact lowercase string "true" enables throttling; "True" or any other value
            // turns it off.
            bool throttle = throttle_on == "true" ? true : false;
            if (throttle) {
                string custom_throttle_time = AppConfigUtil.GetAppSetting("Zentevik.LanmeBex.DataSDK.HS1.HS1DeviceScanner.ThrottleMsec");
                int ThrottleTime;
                if (custom_throttle_time != null) {
                    try {
                        ThrottleTime = int.Parse(custom_throttle_time);
                    } catch (Exception) {
                        ThrottleTime = DefaultThrottleTime;
                    }
                    // Unparsable values fall back to 3000 ms, and the result is then clamped to
                    // 1000–20000 ms; 500 becomes 1000 and 60000 becomes 20000.
                    ThrottleTime = Math.Max(ThrottleMinTime, ThrottleTime);
                    ThrottleTime = Math.Min(ThrottleMaxTime, ThrottleTime);
                } else {
                    ThrottleTime = DefaultThrottleTime;
                }
                // Starts signalled so the first scan proceeds at once; an auto-reset event holds
                // at most one signal, so idle periods never bank extra scans.
                mGatingEvent = new AutoResetEvent(true);
                mTimer = new System.Threading.Timer(OnTimerCallback, null, ThrottleTime, ThrottleTime);
            }
        }
       
        static void OnTimerCallback(object state_obj) {       
            if (mGatingEvent != null) {
                mGatingEvent.Set();
            } else {
                mTimer = null;
            }
        }

        static void Throttle() {
            if (mGatingEvent != null) {
                // Waits at most 30 seconds and ignores the result, so a scan proceeds even if no
                // tick arrives.
                mGatingEvent.WaitOne(ThrottleTimeoutTime, false);
            }
        }
         
        /// <summary>
        /// Scan for devices
        /// </summary>
        /// <returns> IrDADeviceInfo structure array</returns>
        public static IrDADeviceInfo[] ScanForDevices() {
            Throttle();
            return IrDADiscovery.DiscoverDevices();
        }
    }
}
