/*
 * Groups ECG data segments by their ChannelID into a SortedList keyed by that ID. Channels
 * therefore enumerate in ascending ID order, and each bucket holds its segments in the order the
 * input enumerated them. Buckets are read by ID or by position in that order, and each read
 * returns a new ECGDataSegmentCollection built from the stored bucket rather than the bucket
 * itself.
 */
namespace Zentevik.LanmeBex.DataSDK
{
    using System.Collections.Generic;

    public class ECGDataChannelCollection : SortedList<int, ECGDataSegmentCollection>
    {
        #region Constructors
        public ECGDataChannelCollection() { }
        public ECGDataChannelCollection(ECGDataSegmentCollection segs) {
            if (segs != null) {
                int key;
                ECGDataSegmentCollection segCol;
                foreach (IECGDataSegment tmpSeg in segs) {
                    key = tmpSeg.ChannelID;
                    // The first segment seen for an ID creates its bucket, and later segments with
                    // the same ID join it; a null input leaves the list empty.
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
        public ECGDataSegmentCollection GetChannelSegments(int channel_id)
        {
            ECGDataSegmentCollection segs;
            if (this.TryGetValue(channel_id, out segs))
            {
                return new ECGDataSegmentCollection(segs);
            }
            // An unknown ID yields an empty collection, not null.
            return new ECGDataSegmentCollection();
        }

        public ECGDataSegmentCollection GetSegments(int index)
        {
            // Index is a position in ascending key order, not an ID: with channels 9, 2 and 5,
            // index 0 is channel 2. An index outside 0..Count-1 throws.
            return new ECGDataSegmentCollection(Values[index]);
        }

        public int GetChannelID(int index)
        {
            return Keys[index];
        }

        #endregion Public Instance Methods

        #region Properties

        public IList<int> Channels
        {
            get
            {
                return new List<int>(this.Keys);
            }
        }
        #endregion Properties

    }
}
