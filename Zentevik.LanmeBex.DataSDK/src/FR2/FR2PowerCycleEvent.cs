using System;
using Zentevik.LanmeBex.DataSDK.Common;
using Zentevik.LanmeBex.DataSDK.ErXml;
using Zentevik.LanmeBex.DataSDK.Impl;

namespace Zentevik.LanmeBex.DataSDK.FR2
{
    /// <summary>
    /// Base class for incident events that signify power on, i.e. case start
    /// event types:  FirstUse and ContinuedUse
    /// </summary>
    internal class FR2PowerCycleEvent : PowerCycleEvent
    {
        /// <summary>
        /// Power-on time read from the device clock; subclasses use it as the base for time
        /// correction.
        /// </summary>
        protected DateTime mPowerOnTime;
        protected int mEDBT0;
        protected int mDelayLoopCounter;
        protected int mEcgSector0;
        protected int mAudioSector0;


        public FR2PowerCycleEvent(MonitorEventType ev_type, byte[] ev_data,
            int loop_counter_offset, int date_offset,
            int ecg_sector_offset, int audio_sector_offset)
            : base(ev_type)
        {
            // All multi-byte fields in the event data are big-endian.
            ByteBuffer bb = new BigEndianByteBuffer(ev_data);

            mEDBT0 = FR2Event.EDBT(ev_data);

            short hour;
            bb.GetValueAt(date_offset, out hour);

            short minute;
            bb.GetValueAt(date_offset + 2, out minute);

            short second;
            bb.GetValueAt(date_offset + 4, out second);

            short day;
            bb.GetValueAt(date_offset + 6, out day);

            short month;
            bb.GetValueAt(date_offset + 8, out month);

            // Each date field is a 16-bit value two bytes apart after date_offset; year 124
            // becomes 2024.
            short year; // years since 1900
            bb.GetValueAt(date_offset + 10, out year);
            year += 1900;

            // Throws if the device recorded an out-of-range field, such as month 0.
            mPowerOnTime = new DateTime(year, month, day, hour, minute, second);

            // Read as a 32-bit int into the loop counter field.
            bb.GetValueAt(loop_counter_offset, out mDelayLoopCounter);

            ///the SetEventData method must be called before any use of the TimeStamp property.

            SetEventData(mPowerOnTime, 0, ev_data);

            short sector;
            // A negative offset means the sector is absent from this event, leaving it 0.
            if (ecg_sector_offset >= 0)
            {
                bb.GetValueAt(ecg_sector_offset, out sector);
                mEcgSector0 = sector;
            }
            if (audio_sector_offset >= 0)
            {
                bb.GetValueAt(audio_sector_offset, out sector);
                mAudioSector0 = sector;
            }
        }
        
        /// <summary>
        /// version without explicit ECG and audio sectors
        /// </summary>
        public FR2PowerCycleEvent(MonitorEventType ev_type, byte[] ev_data,
            int loop_counter_offset, int date_offset)
            : this(ev_type, ev_data, loop_counter_offset, date_offset, -1, -1)
        {
        }

        /// <summary>
        /// Power on time 
        /// </summary>
        public DateTime PowerOnTime
        {
            get
            {
                return mPowerOnTime;
            }
        }

        /// <summary>
        /// FR2 has an accumulating error of time as long as the time between
        /// cases. Subclasses should keep track of this by pushing the
        /// incorrect timestamp as long as possible. For this purpose the
        /// expected time should be recorded. When an event can be actually
        /// correlated with an known event occurrence where the correct time is
        /// known, the error can be provided by scaling back the time.
        /// </summary>
        /// <remarks>
        /// This is not a long term solution since any eventual error can
        /// persist indefinitely.
        /// </remarks>
        public virtual int TimeOffsetAdjustment
        {
            get
            {
                return 0;    // default, adjust nothing.
            }
        }

        /// the exact exponent related to the power drop for the discharge cycle 
        /// for the device self test, in units of the delay loop iteration.
        public int EDBT0
        {
            get
            {
                return mEDBT0;
            }
        }

        /// <summary>
        /// The starting sector of the ECG segment for this case
        /// </summary>
        public int EcgSector0
        {
            get
            {
                return mEcgSector0;
            }
        }


        /// <summary>
        /// The starting sector of the audio segment for this case
        /// </summary>
        public int AudioSector0
        {
            get
            {
                return mAudioSector0;
            }
        }

        /// <summary>
        /// The byte offset of ECG data in the archive file
        /// </summary>
        public int EcgFileOffset
        {
            get
            {
                // Sectors are 512 bytes, so sector 3 starts at byte 1536.
                return 512 * mEcgSector0;
            }
        }

        /// <summary>
        /// The byte offset of audio data in the archive file
        /// </summary>
        public int AudioFileOffset
        {
            get
            {
                return 512 * mAudioSector0;
            }
        }
    }
}
