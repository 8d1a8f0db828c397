/*
 * Parses a 12-lead XML document's waveforms and reportinfo elements into per-lead 16-bit sample
 * channels, lead names, grid size, gains and rhythm channel indices. Waveforms are read first
 * because rhythm leads are resolved by matching names against the lead names collected there. When
 * the waveforms are marked filtered, ReportInfo12.ParseReportBandwidth supplies the settings,
 * which are used only to build the filter description. ApplyFilters later builds biquad filters
 * from such settings, filters every channel in place and replaces that description.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using Zentevik.LanmeBex.DataSDK.Xml;

namespace Zentevik.LanmeBex.DataSDK.TwelveLead
{
    /// <summary>
    /// The waveforms of a 12-lead document, one lead element a channel (base64 of little-endian
    /// 16-bit samples), with the report layout, rhythm leads and gains they are shown with.
    /// </summary>
    internal class ECG12 : IECG12
    {
        /// <summary>
        /// Looked up by the integer value of a HighPassFilterType or LowPassFilterType, so entry
        /// order must follow those enums; FiltersText reads HP_TEXT even for HP_None, while LP_HZ
        /// is never read for LP_None.
        /// </summary>
        private static readonly string[] HP_TEXT = { "0", "0.05", "0.15", "0.5" };
        private static readonly double[] HP_HZ = { 0, 0.05, 0.15, 0.5 };
        private static readonly int[] LP_HZ = { 0, 150, 100, 40 };

        /// <summary>
        /// Kept parallel with mLeadNames: index i holds the samples of the i-th lead element, and
        /// the same index is handed to its ChannelData.
        /// </summary>
        private List<ChannelData> mChannels = new List<ChannelData>();
        private List<string> mLeadNames = new List<string>();
        /// <summary>
        /// Indices into mChannels in rhythmleads order; a name given twice adds its channel twice.
        /// </summary>
        private List<int> mRhythmChannels = new List<int>();
        private bool mFiltered;
        private string mFilters = string.Empty;
        private int mSamplingRate;
        private int mNRows;
        private int mNColumns;
        private float mLeadGain;
        private float mGroupGain;

        public ECG12(SchemaVersion schema_version, XmlDocument doc)
        {
            XmlElement doc_root = doc.DocumentElement;

            XmlElement wave_elm = doc_root.FindChildElement("waveforms");
            if (wave_elm != null)
            {
                // TryParse leaves the rate at 0 when the attribute is missing or not an integer,
                // and that 0 reaches every channel and filter.
                int.TryParse(wave_elm.GetAttribute("samplingrate"), out mSamplingRate);
                float lsb = ParseFloat(wave_elm.GetAttribute("lsb"));
                mFiltered = wave_elm.GetAttribute("filtered") == "true";

                foreach (XmlElement lead_elm in wave_elm.SelectElements("lead"))
                {
                    // Throws FormatException for text that is not base64; nothing in this
                    // constructor catches it.
                    byte[] bytes = Convert.FromBase64String(lead_elm.InnerText);
                    // An odd byte count drops the last byte: 5 bytes give 2 samples.
                    short[] samples = new short[bytes.Length / 2];
                    // Low byte first, and the short cast keeps the sign: bytes 0x34, 0x12 give
                    // 0x1234 = 4660, and 0xFF, 0xFF give -1.
                    for (int i = 0; i < samples.Length; ++i)
                        samples[i] = (short)(bytes[2 * i] | (bytes[2 * i + 1] << 8));

                    mChannels.Add(new ChannelData(mChannels.Count, samples, mSamplingRate, lsb));
                    mLeadNames.Add(lead_elm.GetAttribute("name"));
                }
            }

            // Read after the waveforms, since the rhythm loop below needs mLeadNames filled;
            // without waveforms every rhythm name is skipped.
            XmlElement report_elm = doc_root.FindChildElement("reportinfo");
            if (report_elm != null)
            {
                int.TryParse(report_elm.GetAttribute("rows"), out mNRows);
                int.TryParse(report_elm.GetAttribute("columns"), out mNColumns);
                mLeadGain = ParseFloat(report_elm.GetAttribute("leadgain"));
                mGroupGain = ParseFloat(report_elm.GetAttribute("groupgain"));

                // Rhythm leads are named by lead, e.g. "II V1 V5"; names of no channel are skipped.
                foreach (string name in report_elm.GetAttribute("rhythmleads").Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    // IndexOf matches case-sensitively and takes the first channel of that name;
                    // with leads named I, II, III, "II" gives 1.
                    int chn = mLeadNames.IndexOf(name);
                    if (chn >= 0)
                        mRhythmChannels.Add(chn);
                }
            }

            // Waveforms stored filtered were filtered with the report's bandwidth settings.
            if (mFiltered)
            {
                LineFilterType line_filter;
                LowPassFilterType low_pass;
                HighPassFilterType high_pass;
                bool filter50hz;

                ReportInfo12.ParseReportBandwidth(doc, out line_filter, out low_pass, out high_pass, out filter50hz);
                mFilters = FiltersText(line_filter, low_pass, high_pass, filter50hz);
            }
        }

        /// <summary>
        /// Invariant culture makes "0.5" parse the same on any machine locale; a missing or
        /// unreadable value gives 0.
        /// </summary>
        private static float ParseFloat(string s)
        {
            float retval;
            float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out retval);
            return retval;
        }

        /// <summary>
        /// The line frequency is 50 or 60 Hz as set; a combined or unknown setting takes the
        /// frequency that filter50hz tells.
        /// </summary>
        private static int LineHz(LineFilterType line_filter, bool filter50hz)
        {
            switch (line_filter)
            {
                case LineFilterType.LF_None:
                    // 0 tells callers to leave out the line filter and its part of the text.
                    return 0;
                case LineFilterType.LF50:
                    return 50;
                case LineFilterType.LF60:
                    return 60;
                default:
                    return filter50hz ? 50 : 60;
            }
        }

        /// <summary>
        /// Example: 60 Hz line filter and 0.05 to 40 Hz give "60~ 0.05 - 40 Hz"; without a
        /// low-pass the upper bound is half the sampling rate.
        /// </summary>
        private string FiltersText(LineFilterType line_filter, LowPassFilterType low_pass, HighPassFilterType high_pass, bool filter50hz)
        {
            int line_hz = LineHz(line_filter, filter50hz);
            // With LP_None the bound is mSamplingRate / 2 in integer division: 500 gives 250, 251
            // gives 125.
            int lp_hz = (low_pass == LowPassFilterType.LP_None) ? mSamplingRate / 2 : LP_HZ[(int)low_pass];
            return string.Format("{0}{1} - {2} Hz", (line_hz == 0) ? string.Empty : line_hz + "~ ", HP_TEXT[(int)high_pass], lp_hz);
        }

        public bool Filtered
        {
            get { return mFiltered; }
        }

        /// <summary>
        /// Filters every channel in place with the given settings, line filter first.
        /// </summary>
        public void ApplyFilters(LineFilterType line_filter, LowPassFilterType low_pass, HighPassFilterType high_pass, bool filter50hz)
        {
            // Only settings that are not none add a filter; with all of them none the list is
            // empty and each channel gets an empty array.
            List<IFilter> filters = new List<IFilter>();
            int line_hz = LineHz(line_filter, filter50hz);
            if (line_hz != 0)
                filters.Add(BiquadFilter.LineFilter(line_hz, mSamplingRate));
            if (low_pass != LowPassFilterType.LP_None)
                filters.Add(BiquadFilter.LowPass(LP_HZ[(int)low_pass], mSamplingRate));
            if (high_pass != HighPassFilterType.HP_None)
                filters.Add(BiquadFilter.HighPass(HP_HZ[(int)high_pass], mSamplingRate));

            foreach (ChannelData chn in mChannels)
                chn.ApplyFilters(filters.ToArray());

            mFilters = FiltersText(line_filter, low_pass, high_pass, filter50hz);
            // Set even when the filter list was empty.
            mFiltered = true;
        }

        public int NChannels
        {
            get { return mChannels.Count; }
        }

        public int NRhythmChannels
        {
            get { return mRhythmChannels.Count; }
        }

        public int RhythmChannel(int rhythm_index)
        {
            return mRhythmChannels[rhythm_index];
        }

        /// <summary>
        /// Channels fill the grid column by column: with 3 rows, row 1 of column 2 is channel 7.
        /// </summary>
        public int TwelveLeadChannel(int row, int column)
        {
            // Only NRows is used and the result is not checked against NChannels, so ChannelData
            // or LeadName throw for a cell past the last channel.
            return column * mNRows + row;
        }

        public IChannelData ChannelData(int channel_index)
        {
            return mChannels[channel_index];
        }

        public string LeadName(int channel_index)
        {
            return mLeadNames[channel_index];
        }

        public string Filters
        {
            get { return mFilters; }
        }

        public int SamplingRate
        {
            get { return mSamplingRate; }
        }

        public int NRows
        {
            get { return mNRows; }
        }

        public int NColumns
        {
            get { return mNColumns; }
        }

        public float LeadGain
        {
            get { return mLeadGain; }
        }

        public float GroupGain
        {
            get { return mGroupGain; }
        }
    }
}
