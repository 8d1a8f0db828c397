using System;
using Zentevik.LanmeBex.DataSDK.ErXml;
using Zentevik.LanmeBex.DataSDK.Impl;


namespace Zentevik.LanmeBex.DataSDK.FR2
{
	/// <summary>
	/// ECG Data Segment to support FR2 ECG data files, 
    /// since these are not of standard ECG format.
    /// The samples are filtered when they are read.
	/// </summary>
	internal class FR2ECGDataSegment
		: FR2UnfilteredECGDataSegment
	{
        public FR2ECGDataSegment(FR2IncidentCase incident_case, int segment_id,
            int start_msec, int n_samples, int file_offset)
            : base(incident_case, segment_id, start_msec, n_samples, file_offset)
		{
            // Channel 0 and lead 128 for the filtered output.
            mLeadID = ECGLeadLUT.PADS;
            mChannelID = 0; 
		}

        /// <summary>
        /// Copy constructor. Copy is filtered.
        /// </summary>
        /// <param name="another"></param>
        protected FR2ECGDataSegment(FR2ECGDataSegment another)
            : base(another)
        {
        }

        public override bool IsProprietary
        {
            get
            {
                return false;
            }
        }


        public override int GetData(int offset, int count, ref int[] data, int out_offset)
        {
            // initial range error checking done in super class
            CheckGetDataArguments(offset, ref count, data, out_offset);

            int fetch_offset;
            int fetch_count;
            int filter_offset;
            int filter_count;

            // Works out a larger raw range so the filter has neighbouring samples around the
            // requested window.
            ECG200Filter.GetDataBracket(mNSamples, offset, count, out fetch_offset, out fetch_count, out filter_offset, out filter_count);

            if (filter_count > 0)
            {
                // NOTE. int[] arrays are a worse mismatch to bit packed unfiltered ECG
                // data than byte data, so we're finding a guarenteed way to allocate the array
                // rather than casting from a byte, as might work if mBitsPerSample was up to 8.
                Int32[] unfiltered = new Int32[fetch_count];
                // Reads raw samples through the unfiltered class.
                int n_samples = base.GetData(fetch_offset, fetch_count, ref unfiltered, 0);

                n_samples = ECG200Filter.Apply(unfiltered, n_samples, filter_offset, filter_count, data, out_offset);

                // Returns the count produced by the filter, which can differ from the raw count
                // read.
                return n_samples;
            }
            else
            {
                return 0;
            }
        }

        override public ECGDataSegment IntelligentClone()
        {
            return new FR2ECGDataSegment(this);
        }

 
        override public long SerializeECGData(IErXmlFileSet fileset, out string file_name)
        {

            return SerializeECGData(fileset, "padsFiltered", out file_name);
        }

    }

}
