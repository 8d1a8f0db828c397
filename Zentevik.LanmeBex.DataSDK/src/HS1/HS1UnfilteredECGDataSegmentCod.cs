/*
 * Reads an unfiltered ECG segment from the incident's "d06" data file as little-endian, taking its
 * start time and sample count from the header parsed by CodLeadDataFile; it can also be built from
 * a filtered segment or copied.
 */
using System.IO;

namespace Zentevik.LanmeBex.DataSDK.HS1 {
    internal class HS1UnfilteredECGDataSegmentCod : HS1UnfilteredECGDataSegment
    {
        public HS1UnfilteredECGDataSegmentCod(HS1IncidentCaseCod incident_case, int seg_id) :
            base(incident_case, seg_id, incident_case.GetDataFilename("d06"))
        {
            mBigEndian = false;
        }
        protected override void GetSegmentTiming()
        {
            // The stream is disposed once timing is read, so each call opens DataStream anew.
            using (Stream stream = DataStream) {
                CodLeadDataFile codLeadDataFile = new CodLeadDataFile(stream);
                mStartTime = codLeadDataFile.StartTime;
                mNSamples = codLeadDataFile.DataLength;
            }
        }
        public HS1UnfilteredECGDataSegmentCod(HS1ECGDataSegmentCod filtered, int new_segment_id)
            : base(filtered, new_segment_id)
        {
        }
        protected HS1UnfilteredECGDataSegmentCod(HS1UnfilteredECGDataSegmentCod another)
            :base(another)
        {
        }
        public override Impl.ECGDataSegment IntelligentClone()
        {
            // Uses the protected copy constructor so the clone keeps this type.
            return new HS1UnfilteredECGDataSegmentCod(this);
        }
    }
}
