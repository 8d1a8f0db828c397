using System;

namespace Zentevik.LanmeBex.DataSDK.Impl
{ 
	/// <summary>
	/// Cpp value
	/// </summary>
	internal class CppTrending : VitalTrending, ICppTrending{
		/// <summary>
		/// The millisecond offset and the measurement pass unchanged to VitalTrending.
		/// </summary>
		public CppTrending( Int32 msec, CppMeasurement v) : base(msec, v){
		}
		/// <summary>
		///  factory function to produce CppTrending from data (v) and unit (u).
		/// </summary>
		/// <param name="v"> measured value </param>
		/// <returns>  Reference to result </returns>
		public static CppTrending factory(Int32 msec, decimal v, MeasurementUnit u){
			// Each call builds a fresh CppMeasurement from v and u.
			return new CppTrending(msec, new CppMeasurement(v, u));
		}
	}

}
