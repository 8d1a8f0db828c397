/*
 * Cod-format variant of the filtered pads segment: it uses the same d06 file and filtering, but
 * with little-endian samples and a header parsed by CodLeadDataFile.
 */
using System.IO;

using Zentevik.LanmeBex.DataSDK.Impl;
using Zentevik.LanmeBex.DataSDK.Common;
using Zentevik.LanmeBex.DataSDK.ErXml;

namespace Zentevik.LanmeBex.DataSDK.HS1
{
    class HS1ECGDataSegmentCod : HS1ECGDataSegment
    {

        public HS1ECGDataSegmentCod(HS1IncidentCaseCod incident_case, int seg_id) : base(incident_case, seg_id, incident_case.GetDataFilename("d06")) {
            mBigEndian = false;
        }

        /// <summary>
        /// Invoked from the unfiltered base constructor, so it runs before mBigEndian is set false
        /// in this class's constructor.
        /// </summary>
        protected override void GetSegmentTiming() {
            using (Stream stream = DataStream) {
                CodLeadDataFile f = new CodLeadDataFile(stream);
                mStartTime = f.StartTime;
                mNSamples = f.DataLength;
            }
        }

        protected HS1ECGDataSegmentCod(HS1ECGDataSegmentCod another) : base(another) { }

        public override ECGDataSegment IntelligentClone() {
            return new HS1ECGDataSegmentCod(this);
        }
    }
}
