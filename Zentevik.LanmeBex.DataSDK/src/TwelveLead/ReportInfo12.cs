/*
 * Answers report-layout questions for a 12-lead document from two sources. Rows, columns, rhythm
 * count and gains come from the ECG12 it is given, which parsed them from reportinfo; paper speed
 * and the time-sequential flag are read here from the same element. ParseReportBandwidth is static
 * and is also what ECG12 uses to describe stored filtering, so both share one reading of the
 * reportbandwidth attributes. The RM must be set before any text property is read, since unit and
 * label texts and number formatting come from it.
 */
using System.Xml;
using Zentevik.LanmeBex.DataSDK.Xml;

namespace Zentevik.LanmeBex.DataSDK.TwelveLead
{
    /// <summary>
    /// How the report shows the ECG: layout, rhythm count and gains as the waveforms hold them,
    /// paper speed and sequence from the reportinfo element, texts in the RM's locale.
    /// </summary>
    internal class ReportInfo12 : IReportInfo12
    {
        private RM12 mRM;
        private ECG12 mECG;
        private int mSpeed;
        private bool mTimeSequential;

        public ReportInfo12(XmlDocument doc, ECG12 ecg)
        {
            mECG = ecg;

            XmlElement report_elm = doc.DocumentElement.FindChildElement("reportinfo");
            if (report_elm != null)
            {
                // 0 when speed is missing or not an integer; timesequential counts only as an
                // exact "true".
                int.TryParse(report_elm.GetAttribute("speed"), out mSpeed);
                mTimeSequential = report_elm.GetAttribute("timesequential") == "true";
            }
        }

        /// <summary>
        /// Reads the reportbandwidth settings: highpass "0.05", "0.15" or "0.5"; lowpass "150",
        /// "100" or "40"; linefilter "50", "60", "50/60", or none when empty or "none" (any other
        /// value is unknown); filter50hz when linefrequency is "50". Other values mean no filter.
        /// </summary>
        public static void ParseReportBandwidth(XmlDocument doc, out LineFilterType line_filter, out LowPassFilterType low_pass, out HighPassFilterType high_pass, out bool filter50hz)
        {
            // A missing reportinfo or reportbandwidth reads every attribute as empty, giving no
            // filters and filter50hz false.
            XmlElement bw_elm = null;
            XmlElement report_elm = doc.DocumentElement.FindChildElement("reportinfo");
            if (report_elm != null)
                bw_elm = report_elm.FindChildElement("reportbandwidth");

            string hp = (bw_elm == null) ? string.Empty : bw_elm.GetAttribute("highpass");
            string lp = (bw_elm == null) ? string.Empty : bw_elm.GetAttribute("lowpass");
            string lf = (bw_elm == null) ? string.Empty : bw_elm.GetAttribute("linefilter");
            // Anything but "50", including a missing attribute, leaves filter50hz false, so LineHz
            // takes 60 Hz for a combined or unknown line filter.
            filter50hz = (bw_elm != null) && bw_elm.GetAttribute("linefrequency") == "50";

            // Matches are exact strings: "0.50" or ".5" fall to HP_None.
            switch (hp)
            {
                case "0.05": high_pass = HighPassFilterType.HP005; break;
                case "0.15": high_pass = HighPassFilterType.HP015; break;
                case "0.5": high_pass = HighPassFilterType.HP050; break;
                default: high_pass = HighPassFilterType.HP_None; break;
            }

            switch (lp)
            {
                case "150": low_pass = LowPassFilterType.LP150; break;
                case "100": low_pass = LowPassFilterType.LP100; break;
                case "40": low_pass = LowPassFilterType.LP40; break;
                default: low_pass = LowPassFilterType.LP_None; break;
            }

            switch (lf)
            {
                // GetAttribute returns an empty string for a missing attribute, so this case
                // covers an absent linefilter.
                case "":
                case "none": line_filter = LineFilterType.LF_None; break;
                case "50": line_filter = LineFilterType.LF50; break;
                case "60": line_filter = LineFilterType.LF60; break;
                case "50/60": line_filter = LineFilterType.LF5060; break;
                default: line_filter = LineFilterType.LF_Unknown; break;
            }
        }

        public RM12 RM
        {
            set { mRM = value; }
        }

        /// <summary>
        /// Example: 10 gives "10 mm/mV".
        /// </summary>
        private string ValueAndUnit(float value, string unit)
        {
            // Formats with the RM's locale: 12.5 with a German locale gives "12,5" before the unit
            // text, which stays as the key when no resource has it.
            return string.Format(mRM.Locale, "{0} {1}", value, mRM.GetString(unit));
        }

        public int NRows
        {
            get { return mECG.NRows; }
        }

        public int NColumns
        {
            get { return mECG.NColumns; }
        }

        public int NRhythms
        {
            get { return mECG.NRhythmChannels; }
        }

        public int Speed
        {
            get { return mSpeed; }
        }

        public string SpeedAndUnit
        {
            get { return ValueAndUnit(mSpeed, "mm/s"); }
        }

        public string LeadGainAndUnit
        {
            get { return ValueAndUnit(mECG.LeadGain, "mm/mV"); }
        }

        public string LeadGainWithLabelAndUnit
        {
            // A missing label resource shows the key itself, as "LeadGainLabel: ...".
            get { return mRM.GetString("LeadGainLabel") + ": " + LeadGainAndUnit; }
        }

        public string GroupGainAndUnit
        {
            get { return ValueAndUnit(mECG.GroupGain, "mm/mV"); }
        }

        public string GroupGainWithLabelAndUnit
        {
            get { return mRM.GetString("GroupGainLabel") + ": " + GroupGainAndUnit; }
        }

        public bool TimeSequential
        {
            get { return mTimeSequential; }
        }
    }
}
