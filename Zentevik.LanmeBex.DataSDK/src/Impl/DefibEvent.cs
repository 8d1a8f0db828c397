/*
 * Base for defibrillator events that carry vital readings. The Add overloads collect measurements
 * and BP3 records and ignore null. Serialize writes the base event fields, then every measurement,
 * then every BP3, each in index order.
 */
using Zentevik.LanmeBex.DataSDK;
using Zentevik.LanmeBex.DataSDK.ErXml;

namespace Zentevik.LanmeBex.DataSDK.Impl
{
	/// <summary>
	/// Base class for those defib events that have 
	/// vital readings
	/// </summary>
	internal class DefibEvent : MonitorEvent, IDefibEvent
	{
		private MeasurementCollection mMeasurements = new MeasurementCollection();
		private BP3Collection mBP3s = new BP3Collection();

		public DefibEvent() : base()
		{
		}
		
		public DefibEvent( MonitorEventType t)
			:  base( t)
		{
		}

		internal void Add( MeasurementCollection ms)
		{
			if (ms != null)
				mMeasurements.Add( ms);
		}

		internal void Add( IMeasurement m)
		{
			if (m != null)
				mMeasurements.Add( m);
		}
		
		internal void Add( BP3Collection bp3s)
		{
			if (bp3s != null)
				mBP3s.Add( bp3s);
		}

		internal void Add( IBP3 bp3)
		{
			if (bp3 != null)
				mBP3s.Add( bp3);
		}
	

		/// <summary>
		/// Protected so subclasses that replace Serialize can still emit the readings.
		/// </summary>
		protected void SerializeVitalReadings( IEvt evt)
		{
			for (int i = 0; i < mMeasurements.Count; i++)
			{
				evt.Add( mMeasurements[i]);
			}

			for (int i = 0; i < mBP3s.Count; i++)
			{
				evt.Add( mBP3s[ i]);
			}
		}


		#region IDefibEvent implementation
		/// <summary>
		/// Each get builds a new collection object from the stored one rather than handing out the
		/// internal field.
		/// </summary>
		public MeasurementCollection Measurements { get { return new MeasurementCollection( mMeasurements); }}
		public BP3Collection BP3s { get { return new BP3Collection( mBP3s); }}
		#endregion


		#region MonitorEvent overrides
		public override void Serialize(IEvt evt)
		{
			base.Serialize (evt);
			SerializeVitalReadings( evt);
		}
		#endregion
	}
}
