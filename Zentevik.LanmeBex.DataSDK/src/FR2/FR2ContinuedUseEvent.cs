/*
 * Builds the continued-use power cycle event from an FR2 record, keeping its timestamp at the
 * recorded power-on time while storing how far the device's corrected time lies from a given
 * epoch.
 */
using System;

namespace Zentevik.LanmeBex.DataSDK.FR2
{
    /// <summary>
    /// Power cycle event for a continued use of the device.
    /// </summary>
    internal class FR2ContinuedUseEvent : FR2PowerCycleEvent
    {
        private int mOffsetAdjustment;

        /// <summary>
        /// The base reads the loop counter at byte 6, the date at byte 10, and the ECG and audio
        /// start sectors at bytes 22 and 24.
        /// </summary>
        public FR2ContinuedUseEvent(byte[] ev_data, DateTime epoch, int ecg_sector_adjustment, int audio_sector_adjustment)
            : base(MonitorEventType.continuedUse, ev_data, 6, 10, 22, 24)
        {
            AdjustSectors(ecg_sector_adjustment, audio_sector_adjustment);
            int final_exp = 5 * mEDBT0;        //  FR2 Charger binary command exits after the last pulse of the final exponential.
            int loop_msec = 3300 + 5 * mDelayLoopCounter;
            DateTime correct_time = mPowerOnTime.AddMilliseconds(loop_msec - final_exp);
            if (epoch != Zentevik.LanmeBex.DataSDK.Impl.IncidentCase.InvalidTime)
            {
                TimeSpan deviation = correct_time - epoch;
                mOffsetAdjustment = (int)deviation.TotalMilliseconds;
                correct_time = epoch;
            }
            // Example: EDBT0 100 and counter 200 give final_exp 500 and loop_msec 4300, so
            // correct_time is power-on plus 3800 ms. The event sits at epoch plus (-3800 plus
            // adjustment), which is the power-on time again.
            SetEventData(correct_time, final_exp - loop_msec + mOffsetAdjustment);
        }

        public override int TimeOffsetAdjustment
        {
            get { return mOffsetAdjustment; }
        }

        public void AdjustSectors(int ecg_sector_adjustment, int audio_sector_adjustment)
        {
            mEcgSector0 += ecg_sector_adjustment;
            mAudioSector0 += audio_sector_adjustment;
        }
    }
}
