using Zentevik.LanmeBex.DataSDK.Common;
using Zentevik.LanmeBex.DataSDK.Impl;

namespace Zentevik.LanmeBex.DataSDK.HS1
{
    /// <summary>
    /// Parses HS1 events for COD recording.
    /// </summary>
    class HS1EventParserCod : HS1Event
    {
        /// <summary>
        /// This flag is cleared after the first record, so the power-on time is taken from the
        /// first event only.
        /// </summary>
        private bool mFirstEvent = true;   ///  TRUE - it's the first event in the COD

        /// <summary>
        /// 
        /// </summary>
        /// <param name="is_FRx">for support FR2+ sytem</param>
        public HS1EventParserCod(bool is_FRx) : base(is_FRx) { }

        protected override bool factory(RecordHeader cdr_header, byte[] ev_data)
        {
            if (mFirstEvent)
            {
                // To make it be consistent with HS1Data.pud & HS1Data.d23 in the [Case]
                // we need set PowerOnTime as the TimeElapsedSeconds of the 1st event
                // in RAW file.
                mPowerOnTime = cdr_header.ElapsedSeconds;
                mFirstEvent = false;
            }
            // mPowerOnTime is set before the base factory runs, so that the first event is already
            // measured against it.
            return base.factory(cdr_header, ev_data);
        }
    }
}
