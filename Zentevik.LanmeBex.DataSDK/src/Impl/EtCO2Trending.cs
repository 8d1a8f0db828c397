/*
 * Wraps an EtCO2 measurement with a millisecond time offset in a VitalTrending entry, and lets
 * callers build one from a raw decimal and unit.
 */
using System;

namespace Zentevik.LanmeBex.DataSDK.Impl
{
	/// <summary>
	/// EtCO2 value
	/// </summary>
	internal class EtCO2Trending : VitalTrending,IEtCO2Trending
	{
		/// <summary>
		/// Constructor
		/// </summary>
        public EtCO2Trending(Int32 msec, EtCO2Measurement v)
            : base(msec, v)
		{
		}

        // Factory method
        public static EtCO2Trending factory(Int32 msec, decimal v, MeasurementUnit u)
        {
            // Builds the EtCO2Measurement first, so callers need not build it themselves.
            return new EtCO2Trending(msec, new EtCO2Measurement(v, u));
        }
    
	}
}
