/*
 * Indexes the direct child elements of the document's patient element once, at construction, and
 * formats them on demand. Symptoms and medical histories go into maps keyed by their algorithm
 * attribute, and every other element goes into a map keyed by its name. The getters read those
 * maps. The RM translates gender codes and units, so it must be set before Gender or any value
 * with a unit attribute is read.
 */
using System.Collections.Generic;
using System.Xml;
using Zentevik.LanmeBex.DataSDK.Xml;

namespace Zentevik.LanmeBex.DataSDK.TwelveLead
{
    /// <summary>
    /// Patient details from the patient element of a 12-lead document; absent ones read as empty
    /// strings. Gender and value units are shown in the RM's locale.
    /// </summary>
    internal class Patient12 : IPatient12
    {
        private RM12 mRM;
        /// <summary>
        /// A repeated element name keeps the last element; the element itself is stored so
        /// TextWithUnit can read its unit attribute.
        /// </summary>
        private Dictionary<string, XmlElement> mFields = new Dictionary<string, XmlElement>();
        /// <summary>
        /// Keyed by the algorithm attribute; an element without it goes under the empty string, and
        /// a repeat replaces the earlier text.
        /// </summary>
        private Dictionary<string, string> mSymptoms = new Dictionary<string, string>();
        private Dictionary<string, string> mHistories = new Dictionary<string, string>();

        public Patient12(XmlDocument doc)
        {
            XmlElement patient_elm = doc.DocumentElement.FindChildElement("patient");
            // No patient element leaves every map empty; the getters then give empty strings.
            if (patient_elm == null)
                return;

            foreach (XmlNode node in patient_elm.ChildNodes)
            {
                XmlElement elm = node as XmlElement;
                // Non-element children such as text or comments are skipped.
                if (elm == null)
                    continue;

                // Symptoms and histories are kept per interpretation algorithm, by its name.
                if (elm.Name == "symptoms")
                    mSymptoms[elm.GetAttribute("algorithm")] = elm.InnerText;
                else if (elm.Name == "medicalhistories")
                    mHistories[elm.GetAttribute("algorithm")] = elm.InnerText;
                else
                    mFields[elm.Name] = elm;
            }
        }

        public RM12 RM
        {
            set { mRM = value; }
        }

        public string GetAlgorithmicSymptoms(string algorithm_name)
        {
            string retval;
            return mSymptoms.TryGetValue(algorithm_name, out retval) ? retval : string.Empty;
        }

        public string GetAlgorithmicMedicalHistories(string algorithm_name)
        {
            string retval;
            return mHistories.TryGetValue(algorithm_name, out retval) ? retval : string.Empty;
        }

        private string Text(string name)
        {
            XmlElement elm;
            return mFields.TryGetValue(name, out elm) ? elm.InnerText : string.Empty;
        }

        /// <summary>
        /// Example: &lt;age unit="years"&gt;45&lt;/age&gt; gives "45 yrs"; without a unit only the
        /// value is given.
        /// </summary>
        private string TextWithUnit(string name)
        {
            XmlElement elm;
            if (!mFields.TryGetValue(name, out elm))
                return string.Empty;

            string unit = elm.GetAttribute("unit");
            // Example: weight "70" with unit "kg" gives "70 " plus the RM's text for "kg", or "70
            // kg" when it has none; an empty value stays empty whatever its unit.
            if (elm.InnerText.Length == 0 || unit.Length == 0)
                return elm.InnerText;
            return elm.InnerText + " " + mRM.GetString(unit);
        }

        public string PatientName
        {
            get { return Text("name"); }
        }

        public string PatientID
        {
            get { return Text("patientid"); }
        }

        public string Gender
        {
            // An absent gender yields an empty key, which GetString returns unchanged.
            get { return mRM.GetString(Text("gender")); }
        }

        public string Race
        {
            get { return Text("race"); }
        }

        public string Age
        {
            get { return TextWithUnit("age"); }
        }

        public string Weight
        {
            get { return TextWithUnit("weight"); }
        }

        public string Height
        {
            get { return TextWithUnit("height"); }
        }

        public string BP
        {
            get { return TextWithUnit("bloodpressure"); }
        }

        public string PaceStatus
        {
            get { return Text("pacestatus"); }
        }

        public string Medications
        {
            get { return Text("medications"); }
        }

        public string Diagnosis
        {
            get { return Text("diagnosis"); }
        }
    }
}
