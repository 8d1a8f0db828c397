using System;
using System.IO;
using Zentevik.LanmeBex.DataSDK.Impl;
using Zentevik.LanmeBex.DataSDK.Common;

namespace Zentevik.LanmeBex.DataSDK.HS1
{
    /// <summary>
    /// This class reprezents an incident case for a Samurai
    /// Zentevik Defibrillator.  It is completely specific to 
    /// that device.
    /// </summary>
    internal class HS1IncidentCase : IncidentCaseHicBased
    {
        #region Constructors

        /// <summary>
        /// Constructs the object specific to this time of case 
        /// from the thing identifier file.
        /// </summary>
        /// <param name="hic_file_name">The name of the file to use to construct this case</param>
		public HS1IncidentCase(String hic_file_name) : base(hic_file_name)
		{
            // The d23 patient events file must be present; otherwise loading throws
            // UncongenialException.
            LoadCaseInformation();
        }

        /// <summary>
        /// The copy constructor does not reload the case files. IntelligentClone uses it.
        /// </summary>
        private HS1IncidentCase(HS1IncidentCase another)
            : base(another)
        {
        }
		#endregion

		#region Overridable loaders

        internal String GetDataFilename(String file_id)
        {
            // Returns the first member with the extension, or null when there is none.
            String[] members = GetMembersOfExtension("." + file_id);
            return (members != null && members.Length > 0) ? members[0] : null;
        }

		/// <summary>
		/// Load the information from the stored data from
		/// the 
		/// </summary>
		protected override void LoadCaseInformation()
		{
			String pat_file = GetDataFilename("d23");
            if (pat_file == null)
            {
                throw new UncongenialException("HS1", "No patient events file");
            }

			using (Stream pat_stream = SubDataStream(pat_file))
			{
                PatientEventsFile pef = new PatientEventsFile(pat_stream);

                // The device info and internal case id are both taken from the patient events
                // header.
                mDeviceInfo = new HS1DeviceInfo(pef.DeviceInfoRec);
                mInternalCaseId = PatientUse.PatientUseID(pef.DeviceInfoRec.SerialNum,pef.UseRecordId, pef.PatientUseSequenceCount);

			}
            // The base loader runs after mDeviceInfo is set, so it can use the device info.
            base.LoadCaseInformation();
            if (mEpochType == TimestampType.PowerUpSet)
            {
                if (Events != null)
                {
                }
            }
        }

        protected override MonitorEventCollection loadEvents()
        {
            String evt_file = GetDataFilename("d23");
            if (evt_file != null)
            {
                try
                {
                    using (Stream evt_stream = SubDataStream(evt_file))
                    {
                        // Strip off the patient information.
                        IoUtil.Seek(evt_stream, 214);
                        bool isFRx = false;
                        HS1DeviceInfo devInfo = DeviceInfo as HS1DeviceInfo;
                        if (devInfo != null)
                        {
                            // The FRx flag selects how the records are parsed. When the device
                            // info is not an HS1DeviceInfo, it defaults to false.
                            isFRx = devInfo.IsFRx;
                        }
                        HS1Event evts = new HS1Event(isFRx);
                        MonitorEventCollection list = evts.DecodeEvents(evt_stream);
                        // When the base loader found only a power-up time, the epoch decoded from
                        // the events replaces it, provided that epoch is valid.
                        if (mEpochType == TimestampType.PowerUpSet)
                        {
                            DateTime time = evts.Epoch;
                            if (!TimeIsInvalid(time))
                            {
                                mEpoch = time;
                                mEpochType = TimestampType.LoadtimeSet;
                            }
                        }
                        return list;
                    }
                }
                catch (Exception ex)
                {
                    // A decode failure is logged and not rethrown, so the case opens with no
                    // events.
                    TraceLog.LogError("Error decoding event data file {0} for incident case {1}, Exception {2}",
                        evt_file, mCaseId, ex);
                }
            }
            return new MonitorEventCollection(); // Return an empty collection on error
        }

        protected override ECGDataSegmentCollection loadECGDataSegments()
        {
            ECGDataSegmentCollection coll = new ECGDataSegmentCollection();
            try
            {
                // Device Performance Test (DPT) files are for Zentevik' internal testing and development use.
                HS1ECGDataSegment ecgSeg = new HS1ECGDataSegment(this, coll.Count + 1);
                coll.Add(ecgSeg);

                // The unfiltered ECG, CMC and Z segments are added only in research mode.
                if (InternalApi.ResearchMode)
                {
                    HS1UnfilteredECGDataSegment ecgUnfiltered = new HS1UnfilteredECGDataSegment(ecgSeg, coll.Count + 1);
                    coll.Add(ecgUnfiltered);

                    HS1CMCDataSegment cmcSeg = new HS1CMCDataSegment(this, coll.Count + 1);
                    coll.Add(cmcSeg);

                    String z_file = GetDataFilename("d07");
                    if (z_file != null)
                    {
                        ZDataFile dataFile = null;
                        using (Stream is_data = SubDataStream(z_file))
                        {
                            dataFile = new ZDataFile(is_data);
                        }
                        if (dataFile != null)
                        {
                            // Z-range change events are sorted by time, so the segments below come
                            // out in increasing time order.
                            MonitorEventCollection changeEvts =
                                Events.Select(PsmDecisionEvent.SelectZRangeChangeEvent);
                            changeEvts.Sort();
                            int nextStart = dataFile.StartTime;
                            // stopTime is the end of the Z data: StartTime plus the span MSecDelta
                            // returns for DataLength at the Z sampling rate.
                            int stopTime = nextStart + ECGDataSegment.MSecDelta(dataFile.DataLength, HS1ZDataSegment.SamplingRate);
                            // Until the first change event, the range is assumed to be Low.
                            ZRangeType range = ZRangeType.Low;// by default, start with 'low'
                            for (int i = 0; i < changeEvts.Count && nextStart < stopTime; ++i)
                            {
                                PsmDecisionEvent rcEvt = changeEvts[i] as PsmDecisionEvent;
                                int changeTime = rcEvt.Milliseconds;
                                // A segment is emitted only when the change comes after the
                                // current start. A change at or before nextStart only updates the
                                // range.
                                if (changeTime > nextStart)
                                {
                                    HS1ZDataSegment zSeg = new HS1ZDataSegment(this, coll.Count + 1,
                                        nextStart, changeTime, range);
                                    coll.Add(zSeg);
                                    // The next segment starts 430 ms after the change. For
                                    // example, a change at 5000 ms closes the segment at 5000, and
                                    // the next segment starts at 5430.
                                    nextStart = changeTime + 430;
                                }
                                // The range reported by a change event applies to the segments
                                // that follow it.
                                range = rcEvt.ZRange.Value;
                            }
                            // The last range covers the time from the last start to the end of the
                            // data.
                            if (nextStart < stopTime)
                            {
                                // Remaining time. OK if it has 0 length
                                HS1ZDataSegment zSeg = new HS1ZDataSegment(this, coll.Count + 1,
                                    nextStart, stopTime, range);
                                coll.Add(zSeg);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure is logged and the segments added so far are still returned.
                TraceLog.LogWarning("Failed to load HS1 ecg data on case {0}, exception {1}",
                    mCaseId, ex);
            }
            return coll;

        }

        protected override AudioDataSegmentCollection loadAudioSegments()
        {
            return new AudioDataSegmentCollection(); // Return empty audio segments
        }

        protected override TrendingCollection loadTrendings()
        {
            return new TrendingCollection();
        }

        /// <summary>
        /// This method creates a copy of the case, and returns
        /// it to the caller.  This can then be used to recreate 
        /// the same case, even if it has special options selected
        /// from the XsCreationOptions interface.  Since it selects the
        /// proper type, it will also return a copy of the correct
        /// type, eg LifePakXCase will return a copy of itself
        /// </summary>
        /// <returns>A copy of the case</returns>
        public override IncidentCase IntelligentClone()
        {
            return new HS1IncidentCase(this);
        }
		#endregion

    }// HS1IncidentCase

    /// <summary>
    /// This class reprezents an incident case for HS1 COD 
    /// Zentevik Defibrillator.  
    /// </summary>
    class HS1IncidentCaseCod : IncidentCaseHicBased
    {
        #region Constructors

        /// <summary>
        /// Constructs the object specific to this time of case 
        /// from the thing identifier file.
        /// </summary>
        /// <param name="hic_file_name">The name of the file to use to construct this case</param>
        public HS1IncidentCaseCod(String hic_file_name)
            : base(hic_file_name)
        {
            // The pud file must be present; otherwise loading throws UncongenialException.
            LoadCaseInformation();
        }

        private HS1IncidentCaseCod(HS1IncidentCaseCod another)
            : base(another)
        {
        }
        #endregion

        #region Overridable loaders

        internal String GetDataFilename(String file_id)
        {
            String[] members = GetMembersOfExtension("." + file_id);
            return (members != null && members.Length > 0) ? members[0] : null;
        }

        /// <summary>
        /// Load the information from the stored data from
        /// the 
        /// </summary>
        protected override void LoadCaseInformation()
        {
            String pud_file = GetDataFilename("pud");
            if (pud_file == null)
            {
                throw new UncongenialException("HS1 cod", "No pud file");
            }
            using (Stream pudStrm = SubDataStream(pud_file))
            {
                // The stream length is passed to CodPudFile along with the stream.
                CodPudFile pf = new CodPudFile(pudStrm, (int)SubDataStreamLength(pud_file));
                mDeviceInfo = pf.DeviceInfo;
            }
            base.LoadCaseInformation();
            // The internal case id is the serial number followed by the epoch as yyyyMMddHHmmss.
            // When only a power-up time is known, fourteen zeros are used instead.
            if (mEpochType != TimestampType.PowerUpSet)
            {
                mInternalCaseId = String.Format("{0}-{1}", mDeviceInfo.SerialNumber, mEpoch.ToString("yyyyMMddHHmmss"));
            }
            else
            {
                mInternalCaseId = String.Format("{0}-00000000000000", mDeviceInfo.SerialNumber);
            }
        }

        protected override MonitorEventCollection loadEvents()
        {
            String evt_file = GetDataFilename("d23");
            if (evt_file != null)
            {
                try
                {
                    using (Stream evt_stream = SubDataStream(evt_file))
                    {
                        // Strip off the patient information.
                        IoUtil.Seek(evt_stream, FileHeader.SIZE);
                        bool isFRx = false;
                        HS1DeviceInfo devInfo = DeviceInfo as HS1DeviceInfo;
                        if (devInfo != null)
                        {
                            isFRx = devInfo.IsFRx;
                        }
                        // The COD parser takes the first event's elapsed time as the power-on
                        // time. Unlike the non-COD case, this loader never replaces the epoch.
                        HS1Event evts = new HS1EventParserCod(isFRx);
                        return evts.DecodeEvents(evt_stream);
                    }
                }
                catch (Exception ex)
                {
                    // A decode failure is logged and not rethrown, so the case opens with no
                    // events.
                    TraceLog.LogError("Error decoding event data file {0} for incident case {1}, Exception {2}",
                        evt_file, mCaseId, ex);
                }
            }
            return new MonitorEventCollection(); // Return an empty collection on error
        }

        protected override ECGDataSegmentCollection loadECGDataSegments()
        {
            ECGDataSegmentCollection coll = new ECGDataSegmentCollection();
            try
            {
                // Device Performance Test (DPT) files are for Zentevik' internal testing and development use.
                HS1ECGDataSegmentCod ecgSeg = new HS1ECGDataSegmentCod(this, coll.Count + 1);
                coll.Add(ecgSeg);

                // The unfiltered ECG, CMC and Z segments are added only in research mode.
                if (InternalApi.ResearchMode)
                {
                    HS1UnfilteredECGDataSegmentCod ecgUnfiltered = new HS1UnfilteredECGDataSegmentCod(ecgSeg, coll.Count + 1);
                    coll.Add(ecgUnfiltered);
                    
                    HS1CMCDataSegmentCod cmcSeg = new HS1CMCDataSegmentCod(this, coll.Count + 1);
                    coll.Add(cmcSeg);

                    String z_file = GetDataFilename("d07");
                    if (z_file != null)
                    {
                        CodLeadDataFile dataFile = null;
                        using (Stream is_data = SubDataStream(z_file))
                        {
                            dataFile = new CodLeadDataFile(is_data);
                        }
                        if (dataFile != null)
                        {
                            MonitorEventCollection changeEvts =
                                Events.Select(PsmDecisionEvent.SelectZRangeChangeEvent);
                            changeEvts.Sort();
                            int nextStart = dataFile.StartTime;
                            int stopTime = nextStart + ECGDataSegment.MSecDelta(dataFile.DataLength, HS1ZDataSegment.SamplingRate);
                            // Until the first change event, the range is assumed to be Low.
                            ZRangeType range = ZRangeType.Low;// by default, start with 'low'
                            for (int i = 0; i < changeEvts.Count && nextStart < stopTime; ++i)
                            {
                                PsmDecisionEvent rcEvt = changeEvts[i] as PsmDecisionEvent;
                                int changeTime = rcEvt.Milliseconds;
                                if (changeTime > nextStart)
                                {
                                    HS1ZDataSegmentCod zSeg = new HS1ZDataSegmentCod(this, coll.Count + 1,
                                        nextStart, changeTime, range);
                                    coll.Add(zSeg);
                                    // The next segment starts 430 ms after a range change. For
                                    // example, a change at 5000 ms means the next segment starts
                                    // at 5430.
                                    nextStart = changeTime + 430;
                                }
                                range = rcEvt.ZRange.Value;
                            }
                            // The last range covers the time from the last start to the end of the
                            // data.
                            if (nextStart < stopTime)
                            {
                                // Remaining time. OK if it has 0 length
                                HS1ZDataSegmentCod zSeg = new HS1ZDataSegmentCod(this, coll.Count + 1,
                                    nextStart, stopTime, range);
                                coll.Add(zSeg);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure is logged and the segments added so far are still returned.
                TraceLog.LogWarning("Failed to load HS1 ecg data on case {0}, exception {1}",
                    mCaseId, ex);
            }
            return coll;

        }

        protected override AudioDataSegmentCollection loadAudioSegments()
        {
            return new AudioDataSegmentCollection(); // Return empty audio segments
        }

        protected override TrendingCollection loadTrendings()
        {
            return new TrendingCollection();
        }

        /// <summary>
        /// This method creates a copy of the case, and returns
        /// it to the caller.  This can then be used to recreate 
        /// the same case, even if it has special options selected
        /// from the XsCreationOptions interface.  Since it selects the
        /// proper type, it will also return a copy of the correct
        /// type, eg LifePakXCase will return a copy of itself
        /// </summary>
        /// <returns>A copy of the case</returns>
        public override IncidentCase IntelligentClone()
        {
            return new HS1IncidentCaseCod(this);
        }
        #endregion
    }
}
