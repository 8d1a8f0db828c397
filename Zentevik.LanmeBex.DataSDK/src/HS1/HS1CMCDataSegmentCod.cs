/*
 * Variant of the CMC segment for Cod-format cases: it reads the same d30 channel, but its samples
 * are little-endian and its header is parsed with CodLeadDataFile instead of CMCDataFile.
 */
using System.IO;

using Zentevik.LanmeBex.DataSDK.Impl;
using Zentevik.LanmeBex.DataSDK.Common;
using Zentevik.LanmeBex.DataSDK.ErXml;

namespace Zentevik.LanmeBex.DataSDK.HS1
{
    class HS1CMCDataSegmentCod : HS1CMCDataSegment
    {
        public HS1CMCDataSegmentCod(HS1IncidentCaseCod incident_case, int seg_id) : base(incident_case, seg_id, incident_case.GetDataFilename("d30")) {
            mBigEndian = false;
        }

        /// <summary>
        /// Runs from the base constructor, so it executes before mBigEndian is set false above.
        /// </summary>
        protected override void GetSegmentTiming() {
            using (Stream stream = DataStream) {
                CodLeadDataFile f = new CodLeadDataFile(stream);
                mStartTime = f.StartTime;
                mNSamples = f.DataLength;
            }
        }

        protected HS1CMCDataSegmentCod(HS1CMCDataSegmentCod another) : base(another) { }

        public override ECGDataSegment IntelligentClone() {
            return new HS1CMCDataSegmentCod(this);
        }
    }
}
