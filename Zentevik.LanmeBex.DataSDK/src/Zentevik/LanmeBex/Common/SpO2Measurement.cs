/*
 * Measurement whose constructor passes value and unit to the base with the type fixed to spo2.
 */
using Zentevik.LanmeBex.DataSDK;
using Zentevik.LanmeBex.DataSDK.Impl;

namespace Zentevik.LanmeBex.Common
{
	public class SpO2Measurement : Measurement
	{
		public SpO2Measurement(decimal v, MeasurementUnit u) : base(v, u, MeasurementType.spo2) { }
	}
}
