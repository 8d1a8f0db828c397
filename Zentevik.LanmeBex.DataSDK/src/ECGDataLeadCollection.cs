/*
 * Groups ECG data segments by LeadID into a SortedList keyed by that ID, so leads enumerate in
 * ascending ID order. The constructor fills the buckets, and the getters return new collections
 * built from them, by lead ID or by sorted position.
 */
namespace Zentevik.LanmeBex.DataSDK
{
    using System.Collections.Generic;

    public class ECGDataLeadCollection : SortedList<int, ECGDataSegmentCollection>
    {
        #region Constructors
        public ECGDataLeadCollection() { }
        public ECGDataLeadCollection(ECGDataSegmentCollection segs) {
            if (segs != null) {
                int key;
                ECGDataSegmentCollection segCol;
                foreach (IECGDataSegment tmpSeg in segs) {
                    key = tmpSeg.LeadID;
                    // A bucket is created on the first segment for a lead; a null input yields an
                    // empty list.
                    if (!this.TryGetValue(key, out segCol)) {
                        segCol = new ECGDataSegmentCollection();
                        this.Add(key, segCol);
                    }
                    segCol.Add(tmpSeg);
                }
            }
        }
        #endregion Constructors

        #region Public Instance Methods
        public ECGDataSegmentCollection GetLeadSegments(int lead_id)
        {
            ECGDataSegmentCollection segs;
            if (this.TryGetValue(lead_id, out segs))
            {
                return new ECGDataSegmentCollection(segs);
            }
            // An unknown lead ID gives an empty collection rather than null.
            return new ECGDataSegmentCollection();
        }

        public ECGDataSegmentCollection GetSegments(int index)
        {
            // Index counts sorted positions: with leads 64 and 3 present, index 0 is lead 3. An
            // out-of-range index throws.
            return new ECGDataSegmentCollection(Values[index]);
        }

        public int GetLeadID(int index)
        {
            return Keys[index];
        }

        #endregion Public Instance Methods

        #region Properties

        public IList<int> Leads
        {
            get
            {
                return new List<int>(this.Keys);
            }
        }

        #endregion Properties
    }
}
