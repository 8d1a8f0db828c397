using Zentevik.LanmeBex.DataSDK.Util;
using Zentevik.LanmeBex.Common;

namespace Zentevik.LanmeBex.DataSDK.Impl
{
    /// <summary>
    /// A single measurement of the saturation
    /// </summary>
    internal class SpO2Trending : VitalTrending, ISpO2Trending
    {
        /// <summary>
        /// Constructor for object initialization.
        /// </summary>
        /// <param name="msec">Time in milliseconds</param>
        /// <param name="v">The measured value.</param>
        public SpO2Trending(int msec, SpO2Measurement v)
            : base(msec, v)
        { }

        /// <summary>
        /// Factory
        /// </summary>
        /// <param name="msec">Time in milliseconds</param>
        /// <param name="v">The measured value.</param>
        /// <param name="u">Unit of measurement</param>
        public static SpO2Trending factory(int msec, decimal v, MeasurementUnit u)
        {
            // v and u pass unchanged to SpO2Measurement, with no check made here. Times above
            // 2,147,483,647 ms, roughly 24.8 days, do not fit in msec.
            return new SpO2Trending(msec, new SpO2Measurement(v, u));
        }
    }
}
