using Zentevik.LanmeBex.DataSDK.Util;
using Zentevik.LanmeBex.Common;

namespace Zentevik.LanmeBex.DataSDK.Impl
{
    /// <summary>
    /// A single measurement of the temperature
    /// </summary>
    internal class TemperatureTrending : VitalTrending, ITemperatureTrending
    {
        /// <summary>
        /// Constructor for object initialization.
        /// </summary>
        /// <param name="msec">Time in milliseconds</param>
        /// <param name="v">The measured value.</param>
        public TemperatureTrending(int msec, TemperatureMeasurement v)
            : base(msec, v)
        { }

        /// <summary>
        /// Factory
        /// </summary>
        /// <param name="msec">Time in milliseconds</param>
        /// <param name="v">The measured value.</param>
        /// <param name="u">Unit of measurement</param>
        public static TemperatureTrending factory(int msec, decimal v, MeasurementUnit u)
        {
            // Builds the TemperatureMeasurement from v and u as given; this method converts
            // nothing. msec is an int, so its ceiling is 2,147,483,647 ms, about 24.8 days.
            return new TemperatureTrending(msec, new TemperatureMeasurement(v, u));
        }
    }
}
