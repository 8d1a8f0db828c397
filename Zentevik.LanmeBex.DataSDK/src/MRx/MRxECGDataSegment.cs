/*
 * Turns the lead name held by the base ErXml device segment into a numeric lead ID for MRx
 * waveforms, checking a fixed set of lead names first and passing any other name to the shared
 * lookup table.
 */
using Zentevik.LanmeBex.DataSDK.ErXml;
using Zentevik.LanmeBex.DataSDK.ErXmlDevice;
using Zentevik.LanmeBex.DataSDK.Impl;
using Zentevik.LanmeBex.DataSDK.MRx;

namespace Zentevik.LanmeBex.DataSDK.MRx
{
	/// <summary>
	/// Summary description for MRxECGDataSegment.
	/// </summary>
	internal class MRxECGDataSegment : ErXmlDeviceECGDataSegment
	{
		public MRxECGDataSegment(IncidentCase incident_case, waveFormListWaveForm wf)
			: base(incident_case, wf)
		{
		}

		protected MRxECGDataSegment(MRxECGDataSegment another)
			: base(another)
		{
		}

		protected override void MapECGLead()
		{
			mLeadID = ECGLeadNumber(mLeadName);
		}

		private static int ECGLeadNumber(string mrx_lead_name)
		{
			// The match is exact and case-sensitive, so a name such as "LeadI" misses every case
			// here and goes to ECGLeadLUT.Lookup.
			switch ( mrx_lead_name )
			{
			case "leadI": 
				return 1; 
			case "leadII":
				return 2; 
			case "leadIII":
				return 61; 
			case "leadaVL":
				return 63; 
			case "leadaVR":
				return 62; 
			case "leadaVF":
				return 64; 
			case "leadV":
				return 0; 
			case "leadV1":
				return 3; 
			case "leadV2":
				return 4; 
			case "leadV3":
				return 5; 
			case "leadV4":
				return 6; 
			case "leadV5":
				return 7; 
			case "leadV6":
				return 8; 
			default:
                return ECGLeadLUT.Lookup(mrx_lead_name);
			}
		}

		/// <summary>
		/// Copying goes through the protected constructor, so the clone stays an MRx segment.
		/// </summary>
		public override ECGDataSegment IntelligentClone()
		{
			return new MRxECGDataSegment(this);
		}
	}
}
