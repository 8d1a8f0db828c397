using System.Xml;
using Zentevik.LanmeBex.DataSDK.Xml;

namespace Zentevik.LanmeBex.DataSDK.TwelveLead
{
    /// <summary>
    /// Global measurements from the measurements element, one child a value; absent ones read as
    /// empty strings, and a value stored as a word (e.g. "Indeterminate") is shown in the RM's
    /// locale. Both schema versions store them alike.
    /// </summary>
    internal class Measurement12 : IMeasurement12
    {
        private RM12 mRM;
        private XmlElement mMeasElm;

        public Measurement12(SchemaVersion schema_version, XmlDocument doc)
        {
            mMeasElm = doc.DocumentElement.FindChildElement("measurements");
        }

        public RM12 RM
        {
            set { mRM = value; }
        }

        private string Value(string name)
        {
            string text = (mMeasElm == null) ? null : XmlUtil.GetXMLInnerText(mMeasElm, name);
            return (text == null) ? string.Empty : mRM.GetString(text.Trim());
        }

        public string Version
        {
            get { return (mMeasElm == null) ? string.Empty : mMeasElm.GetAttribute("version"); }
        }

        public string HR
        {
            get { return Value("hr"); }
        }

        public string PR
        {
            get { return Value("pr"); }
        }

        public string QrsDur
        {
            get { return Value("qrsdur"); }
        }

        public string Qt
        {
            get { return Value("qt"); }
        }

        public string Qtc
        {
            get { return Value("qtc"); }
        }

        public string Paxis
        {
            get { return Value("paxis"); }
        }

        public string Qaxis
        {
            get { return Value("qaxis"); }
        }

        public string Taxis
        {
            get { return Value("taxis"); }
        }
    }
}
