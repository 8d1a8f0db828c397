/*
 * Builds a shock event from raw big-endian FR2 bytes. It keeps the value at offset 4 for research
 * output, turns the value at offset 6 into an impedance, then looks up the delivered energy from
 * that impedance in an adult or pediatric table.
 */
using System;

using Zentevik.LanmeBex.DataSDK.Common;
using Zentevik.LanmeBex.DataSDK.ErXml;
using Zentevik.LanmeBex.DataSDK.Impl;

namespace Zentevik.LanmeBex.DataSDK.FR2
{
	internal class FR2ShockEvent : ShockEvent
	{
		static private FR2Biphasic biphasic = new FR2Biphasic();

		private bool mIsPediatric;
		private ushort mVcap;

		public FR2ShockEvent( MonitorEventType t, int shock_idx, bool mode_AED, bool is_pediatric, byte[] data)
			: base( t, shock_idx, mode_AED)
		{
			mIsPediatric = is_pediatric;
			ByteBuffer bf = new BigEndianByteBuffer( data);
			bf.GetValueAt( 4, out mVcap);
			ushort v;
			bf.GetValueAt( 6, out v);
			double V = v;

			// calculate impedance directly from data, energy is looked up from it
			double ohms = (V/1728 - 0.5589)/0.04924;

			// Negative or out-of-range results leave Energy and Impedance at the zero values set
			// by the base constructor, so ShockEvent.Serialize omits them.
			if (ohms < 0)
			{
				ohms = 0;
			}
			else if (is_pediatric)
			{
				if (ohms>39 && ohms<=169)
				{
					// Example: 100 ohms maps to (22000-8500)/70, which rounds to 193.
					ohms = Math.Round( (220*ohms-8500) / (170-ohms));
					
					Energy = new Measurement( biphasic.PediatricEnergyLU( (int)ohms), MeasurementUnit.joules, MeasurementType.energy);
					Impedance = new Measurement( (decimal)ohms, MeasurementUnit.ohms, MeasurementType.ptImpedance);
				}
				else
				{
					ohms = 0;
				}
			}
			else
			{
				ohms = Math.Round( ohms);
				Energy = new Measurement( biphasic.AdultEnergyLU( (int)ohms), MeasurementUnit.joules, MeasurementType.energy); 
				Impedance = new Measurement( (decimal)ohms, MeasurementUnit.ohms, MeasurementType.ptImpedance);
			}
		}

		public override void Serialize(IEvt evt)
		{
			base.Serialize (evt);

			if (InternalApi.ResearchMode)
			{
				evt.Add( "vCap", mVcap);
			}
		}
	}
}
