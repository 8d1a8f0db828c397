/*
 * Reads a statement node's direct children by name into a code and left and right texts. Other
 * children are ignored, and when a name appears twice the last one's text is kept.
 */
using System.Xml;

namespace Zentevik.LanmeBex.DataSDK.TwelveLead
{
    /// <summary>
    /// One interpretation statement: its code and its left and right texts, empty when absent.
    /// </summary>
    internal class Interpretation : IInterpretation
    {
        /// <summary>
        /// Empty defaults keep the properties non-null when a child is missing.
        /// </summary>
        private string mCode = string.Empty;
        private string mLeftStatement = string.Empty;
        private string mRightStatement = string.Empty;

        public Interpretation(XmlNode statement_node)
        {
            // Only direct children are scanned, matched case-sensitively; InnerText joins the text
            // of any nested markup.
            foreach (XmlNode node in statement_node.ChildNodes)
            {
                switch (node.Name)
                {
                    case "statementcode":
                        mCode = node.InnerText;
                        break;
                    case "leftstatement":
                        mLeftStatement = node.InnerText;
                        break;
                    case "rightstatement":
                        mRightStatement = node.InnerText;
                        break;
                }
            }
        }

        public string Code
        {
            get { return mCode; }
        }

        public string LeftStatement
        {
            get { return mLeftStatement; }
        }

        public string RightStatement
        {
            get { return mRightStatement; }
        }
    }
}
