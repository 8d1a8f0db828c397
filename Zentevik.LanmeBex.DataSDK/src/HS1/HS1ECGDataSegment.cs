/*
 * Filtered view of the HS1 pads ECG. It reads the same d06 samples as the unfiltered segment but
 * reports channel 0 and the pads lead, and it is not marked proprietary. Data passes through
 * ECG200Filter before it is returned, and serialized files carry the padsFiltered extension.
 */
using Zentevik.LanmeBex.DataSDK.Impl;
using Zentevik.LanmeBex.DataSDK.Common;
using Zentevik.LanmeBex.DataSDK.ErXml;

namespace Zentevik.LanmeBex.DataSDK.HS1
{
	internal class HS1ECGDataSegment : HS1UnfilteredECGDataSegment
	{
        public HS1ECGDataSegment(HS1IncidentCase incident_case, int seg_id) : this(incident_case, seg_id, incident_case.GetDataFilename("d06")) { }

        protected HS1ECGDataSegment(IncidentCase incident_case, int seg_id, string data_file_name) : base(incident_case, seg_id, data_file_name) {
			mChannelID = 0;
			mLeadID = ECGLeadLUT.PADS;
		}

        protected HS1ECGDataSegment(HS1ECGDataSegment another) : base(another) { }

        public override bool IsProprietary {
            get {
                return false;
            }
        }

        public override int GetData(int offset, int count, ref int[] data, int out_offset) {
            CheckGetDataArguments(offset, ref count, data, out_offset);

            int event_zoom_offset, source_offset, source_count, zoom_factor;
            // The filter picks which raw range to read, where the requested window starts inside
            // it, and a zoom factor.
            ECG200Filter.GetDataBracket(mNSamples, offset, count, out source_offset, out source_count, out event_zoom_offset, out zoom_factor);

            // A zoom factor of zero or less returns 0 and leaves data untouched; otherwise the
            // base GetData reconstructs the raw range into scratch before filtering into data.
            if (zoom_factor > 0) {
                int[] scratch = new int[source_count];
                int data_retrieved = base.GetData(source_offset, source_count, ref scratch, 0);
                return ECG200Filter.Apply(scratch, data_retrieved, event_zoom_offset, zoom_factor, data, out_offset);
            }
            return 0;
        }

        public override ECGDataSegment IntelligentClone() {
            return new HS1ECGDataSegment(this);
        }

        public override long SerializeECGData(IErXmlFileSet fileset, out string file_name) {
            return SerializeECGData(fileset, "padsFiltered", out file_name);
        }
    }
}
