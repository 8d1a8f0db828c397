namespace Zentevik.LanmeBex.DataSDK.XL
{
	using System;
	using System.IO;
	using System.Collections.Generic;
	using System.Text;
	using Zentevik.LanmeBex.DataSDK.Common;
	using Zentevik.LanmeBex.DataSDK.Impl;
	using Zentevik.LanmeBex.DataSDK.SCPLite;

    /// <summary>
    /// Incident case read from XL/XLT data.
    /// </summary>
    internal class XLIncidentCase : SCPLiteIncidentCase
    {
        public XLIncidentCase(string hic_file) : base(hic_file) 
        {
            LoadCaseInformation();
        }
        private XLIncidentCase(XLIncidentCase another) : base (another)
        {
        }
        /// <summary>
        /// Throws UncongenialException when the archive is not XL/XLT data, which the enabler
        /// treats as "not this device" rather than an error.
        /// </summary>
        protected override void LoadCaseInformation()
        {
            string info_name = IndexInfo.IncidentInformationFilename;
            if (info_name == null)
            {   // this should not happen because SCPIindex requies IncidentInfo file.

                string msg = string.Format("No XL/XLT Incident Information file in {0}", this.Filename);
                throw new UncongenialException("XL/XLT", msg);
            }
            using (Stream s = SubDataStream(info_name))
            {
                if (s == null)
                {
                    string msg = string.Format("XL/XLT does not have Incident Information file {0} no Incident Information File in {1}",
                        info_name, this.Filename);
                    throw new UncongenialException("XL/XLT", msg);
                }
                mInfo = new XLIncidentInformation(s);
                if (IsOfDevice(mInfo.DeviceInfo) == false)
                {
                    throw new UncongenialException("XL/XLT", mInfo.DeviceInfo);
                }
            }
            mDeviceInfo = mInfo.DeviceInfo;
            mInternalCaseId = mInfo.IncidentID;
            // Event times are decoded relative to this epoch, so it must be set before events are
            // read.
            mEpoch = mInfo.IncidentTimestamp;
            mEpochType = TimestampType.DeviceInternal;
            // Called last because the base step runs after the device fields above have been
            // filled in.
            base.LoadCaseInformation();
        }
        protected override MonitorEventCollection DecodeEvents(Stream ev_stream)
        {
            System.Text.Encoding encoding;
            // Maps the device's character set code to a single-byte code page used for mark text;
            // any code other than 1 or 3 falls back to 850.
            switch (mInfo.CharSetCode)
            {
                case 1:
                    encoding = Encoding.GetEncoding(852);
                    break;
                case 2:
                default:
                    encoding = Encoding.GetEncoding(850);
                    break;
                case 3:
                    encoding = Encoding.GetEncoding(866);
                    break;
            }
            XLEvent xl_event = new XLEvent(this.mEpoch, encoding);

            MonitorEventCollection evs = xl_event.DecodeEvents(ev_stream);

            if (Zentevik.LanmeBex.DataSDK.SCPLite.SCPLiteIncidentCase.CheckSOS)
            {
                // Sorting puts events in time order, which the shock search below depends on.
                evs.Sort();
                StartOfSegmentEventCollection sos_evs = (StartOfSegmentEventCollection)evs;
                ShockEventCollection shock_evs = (ShockEventCollection)evs;
                for (int i = 0; i < sos_evs.Count; i++)
                {
                    IStartOfSegmentEvent sos_event = sos_evs[i];

                    // A segment start followed by a shock within 100 ms is dropped, e.g. SOS at
                    // 5000 ms and shock at 5060 ms removes the SOS.
                    int found = shock_evs.FirstAfter(sos_event.Milliseconds);
                    if (found != -1 && shock_evs[found].Milliseconds - sos_event.Milliseconds < 100)
                    {   // delivery shock happening immediately after SOS (within 100 ms)
                        // Removing while counting forward means the next segment start moves into
                        // index i and is not checked on this pass.
                        evs.Remove(sos_event);
                    }
                }
            }

            if (Zentevik.LanmeBex.DataSDK.SCPLite.SCPLiteIncidentCase.UsePCISampleCounts)
            {   // Because of the way we handle SOS events we need to use the PCI sample counts
                evs = AdjustSOS(evs);
            }
            return evs;
        } // DecodeEvents
        protected override bool IsOfDevice(IDeviceInfo device_info)
        {
            return XLDeviceInfo.IsOfDevice(device_info);
        }
        protected override AudioDataSegmentCollection loadAudioSegments()
        {
            // return empty collection for now.
            return new AudioDataSegmentCollection();
        }
        protected override TrendingCollection loadTrendings()
        {
            // return empty collection for now.
            return new TrendingCollection();
        }
        // Ticket #366946 -  SOS events and ECG sample indices
        // base understanding of issue is that SOS events are not being written at all, so we use the PCI sample indices
        // that are written in the file as an estimate. PCI sample indices and ECG sample indices are always
        // relatively fixed, so we can use the two to determine a correct PCI sample index.
        private static MonitorEventCollection AdjustSOS(MonitorEventCollection evs)
        {
            evs.Sort();
            // Carried across iterations, so an ECG segment with no neighbouring PCI start reuses
            // the last delta found, or 0 if none was found yet.
            int delta_sample_index = 0;

            for (int index = 0; index < evs.Count; index++)
            {
                IStartOfSegmentEvent sos_event = evs[index] as IStartOfSegmentEvent;
                if (sos_event == null || sos_event.DataType != SegmentDataType.ECGData)
                {
                    continue;
                }
                IStartOfSegmentEvent pci_event = null;
                if (index != 0)
                {
                    pci_event = evs[index - 1] as IStartOfSegmentEvent;
                    if (pci_event != null)
                    {
                        if (pci_event.DataType != SegmentDataType.PCIData)
                        {
                            pci_event = null;
                        }
                    }
                }
                if (pci_event == null && index + 1 < evs.Count)
                {
                    pci_event = evs[index + 1] as IStartOfSegmentEvent;
                    if (pci_event != null)
                    {
                        if (pci_event.DataType != SegmentDataType.PCIData)
                        {
                            pci_event = null;
                        }
                    }
                }
                if(pci_event != null)
                { // get the delta, this assumes that we get our pci_event from index - 1
                    int pci_index = pci_event.SampleIndex;
                    int sos_index = sos_event.SampleIndex;
                    // Example: PCI start at sample 1200 and ECG start at 1000 give a delta of 200
                    // added to the ECG start.
                    delta_sample_index = pci_index - sos_index;
                    TraceLog.LogVerbose("ECG sample index delta = {0} at {1}ms", delta_sample_index, sos_event.Milliseconds);
                }
                StartOfSegmentEvent sos = sos_event as StartOfSegmentEvent;
                if (sos != null)
                {
                    // Only concrete StartOfSegmentEvent instances can be adjusted; other
                    // implementations keep their index.
                    sos.AdjustSampleIndex(delta_sample_index);
                }
            }
            return evs;
        }
        #region override
        public override IncidentCase IntelligentClone()
        {
            return new XLIncidentCase(this);
        }
        #endregion // override
    } // class XLIncidentCase
}
