namespace Zentevik.LanmeBex.DataSDK
{
    using System.Collections.Generic;

    public class ECGDataSegmentStartTimeComparer : IComparer<IECGDataSegment>
    {
        /// <summary>
        /// Compare two segment objects. Returns value less than zero, zero, or greater than zero 
        /// depending on whether lhs is less than, equal to, or greater than the rhs segment.
        /// </summary>
        /// <param name="lhs">ECG segment</param>
        /// <param name="rhs">another ECG segment</param>
        /// <returns></returns>
        public int Compare(IECGDataSegment lhs, IECGDataSegment rhs) {
            // The difference can overflow when the times are far apart in sign or size, which
            // flips the sign of the result.
            return ( lhs.StartTime - rhs.StartTime );
        }
    }

    public class ECGDataSegmentEndTimeComparer : IComparer<IECGDataSegment>
    {
        /// <summary>
        /// Compare two segment objects. 
        /// Retunrs value less than zero, zero, or greater than zero depending on whether lhs is less than,
        /// equal to, or greater than the rhs segment.
        /// </summary>
        /// <param name="lhs">ECG segment</param>
        /// <param name="rhs">another ECG segment</param>
        /// <returns></returns>
        public int Compare(IECGDataSegment lhs, IECGDataSegment rhs) {
            // Same subtraction as the start-time comparer, with the same overflow range on
            // EndTime.
            return ( lhs.EndTime - rhs.EndTime );
        }
    }
}
