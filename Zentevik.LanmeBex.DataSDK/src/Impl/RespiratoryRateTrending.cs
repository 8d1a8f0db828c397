using Zentevik.LanmeBex.DataSDK.Util;
using Zentevik.LanmeBex.Common;

namespace Zentevik.LanmeBex.DataSDK.Impl
{
    /// <summary>
    /// A single measurement of the respiratory rate
    /// </summary>
    internal class RespiratoryRateTrending : VitalTrending, IRespiratoryRateTrending
    {
        /// <summary>
        /// Constructor for object initialization.
        /// </summary>
        /// <param name="msec">Time in milliseconds</param>
        /// <param name="v">The measured value.</param>
        public RespiratoryRateTrending(int msec, RespiratoryRateMeasurement v)
            : base(msec, v)
        { }

        /// <summary>
        /// Factory
        /// </summary>
        /// <param name="msec">Time in milliseconds</param>
        /// <param name="v">The measured value.</param>
        /// <param name="u">Unit of measurement</param>
        public static RespiratoryRateTrending factory(int msec, decimal v, MeasurementUnit u)
        {
            // Neither v nor u is checked or converted here; both go unchanged to
            // RespiratoryRateMeasurement. An int msec holds at most 2,147,483,647 ms, about 24.8
            // days.
            return new RespiratoryRateTrending(msec, new RespiratoryRateMeasurement(v, u));
        }
    }
}
