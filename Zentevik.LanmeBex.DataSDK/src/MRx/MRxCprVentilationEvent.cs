/*
 * Wraps a cprVentEvent list event and extracts the inflation time (Dt) and Z volume (Dz) as
 * required measurements. The constructor throws LanmeBexException if either is missing or
 * unreadable. Both are then removed from mPassThruParams, and Serialize appends them itself after
 * the base output.
 */
using Zentevik.LanmeBex.DataSDK.Impl;
using Zentevik.LanmeBex.DataSDK.ErXml;

namespace Zentevik.LanmeBex.DataSDK.MRx
{
  	internal class MRxCprVentilationEvent : CprEvent, ICprVentilationEvent
	{
        #region Property storage
        private Measurement mDt;
        private Measurement mDz;
        #endregion

        #region Constructor

		public MRxCprVentilationEvent(eventListEvt evt) : base(MonitorEventType.cprVentEvent, evt)
		{
            mDt = evt.GetMRxMeasurementParam(MeasurementType.ventInflationTime);
            if (mDt == null) throw new LanmeBexException("cprVentEvent has no or bad dt");

            mDz = evt.GetMRxMeasurementParam(MeasurementType.ventVolumeZ);
            if (mDz == null) throw new LanmeBexException("cprVentEvent has no or bad dz");

            mPassThruParams.Remove(MeasurementType.ventInflationTime);
            mPassThruParams.Remove(MeasurementType.ventVolumeZ);
        }

        #endregion

        #region ICprVentilationEvent Members

        public IMeasurement Dt
        {
            get { return mDt; }
        }

        public IMeasurement Dz
        {
            get { return mDz; }
        }

        #endregion

        #region MRx specific serialization

        /// <summary>
        /// Dt is written before Dz, after whatever the base class writes.
        /// </summary>
        public override void Serialize(IEvt evt)
        {
            base.Serialize(evt);
            evt.Add(mDt);
            evt.Add(mDz);
        }

        #endregion
    }
}
