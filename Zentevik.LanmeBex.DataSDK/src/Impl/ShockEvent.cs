/*
 * Holds the details of a delivered shock: energy, patient impedance, shock index, AED mode and
 * optional peak current. Serialize adds the non-default ones after the vital readings written by
 * DefibEvent. All constructors chain to the five-argument one, which passes energy and impedance
 * through the property setters.
 */
using System;

using Zentevik.LanmeBex.DataSDK;
using Zentevik.LanmeBex.DataSDK.ErXml;

namespace Zentevik.LanmeBex.DataSDK.Impl
{
	/// <summary>
	/// This class denotes any event that is colored by a shock delivered.
	/// </summary>
	internal class ShockEvent : DefibEvent, IShockEvent
	{ 
		protected IMeasurement mEnergy;
		protected IMeasurement mImpedance;
		private bool mModeAED;
		private int mShockIndex;
		private IMeasurement mPeakCurrent;

		#region Constructors
		public ShockEvent( MonitorEventType t, int shock_idx)
			: this( t, shock_idx, null, null, false)
		{
		}
		
		public ShockEvent( MonitorEventType t, int shock_idx, bool mode_AED)
			: this( t, shock_idx, null, null, mode_AED)
		{
		}

		public ShockEvent( MonitorEventType t, int shock_idx, IMeasurement impedance, IMeasurement energy)
			: this( t, shock_idx, impedance, energy, false)
		{
		}

		public ShockEvent( MonitorEventType t, int shock_idx, IMeasurement impedance, IMeasurement energy, bool mode_AED)
			: base( t)
		{
			mShockIndex = shock_idx;
			ModeAED = mode_AED;
			Energy = energy;
			Impedance = impedance;
		}
		#endregion Constructors


		/// <summary>
		/// Write-only; only Serialize reads it.
		/// </summary>
		public IMeasurement PeakCurrent { set { mPeakCurrent = value; }}

		#region IShockEvent implementation
		public IMeasurement Energy
		{ 
			get { return mEnergy; }
			set
			{
				// A null value becomes a zero-joule energy measurement, so the setter never stores
				// null. A measurement of another type is logged and rejected with
				// IncompatibleMeasurementException.
				if (value == null)
				{
					mEnergy = new Measurement( 0, MeasurementUnit.joules, MeasurementType.energy);
				}
				else if (value.TypeOfMeasurement != MeasurementType.energy)
				{
					Exception e = new IncompatibleMeasurementException( "Shock energy should be of type {0}, not {1}",
																		MeasurementType.energy, value.TypeOfMeasurement);
					TraceLog.LogException( e);
					throw e;
				}
				else
				{
					mEnergy = value;
				}
			}
		}

		public IMeasurement Impedance
		{ 
			get { return mImpedance; }
			set
			{ 
				// Same rule as Energy: null becomes zero ohms, and any type other than ptImpedance
				// throws.
				if (value==null)
				{
					mImpedance = new Measurement( 0, MeasurementUnit.ohms, MeasurementType.ptImpedance);
				}
				else if (value.TypeOfMeasurement != MeasurementType.ptImpedance)
				{
					Exception e = new IncompatibleMeasurementException( "Shock impedance should be of type {0}, not {1}",
																		MeasurementType.ptImpedance, value.TypeOfMeasurement);
					TraceLog.LogException( e);
					throw e;
				}
				else
				{
					mImpedance = value;
				}
			}
		}

		public int ShockIndex 
		{ 
			get { return mShockIndex; }
			set { mShockIndex = value; }
		}
		
		public bool ModeAED 
		{ 
			get { return mModeAED; }
			set { mModeAED = value; }
		}
		#endregion

		#region MonitorEvent overrides
		public override void Serialize(IEvt evt)
		{
			base.Serialize (evt);

			// Zero values count as absent: zero energy or impedance (including the defaults set
			// for null), shock index 0, non-AED mode and an unset peak current add nothing.
			if (mEnergy != null && mEnergy.DecimalValue != 0)
			{
				evt.Add( mEnergy);
			}
			if (mImpedance != null && mImpedance.DecimalValue != 0)
			{
				evt.Add( mImpedance);
			}
			if (mShockIndex != 0)
			{
				evt.Add( "shockIndex", mShockIndex);
			}
			if (mModeAED)
			{
				evt.Add("mode", "AED"); 
			}
			if (mPeakCurrent!=null)
			{
				evt.Add(mPeakCurrent);
			}
		}


		public override string FormatCaption()
		{
			// CaptionFormatString is inherited, and the shock index fills its {0} placeholder.
			return string.Format( CaptionFormatString, mShockIndex);
		}
		#endregion MonitorEvent overrides
	}
}
