using System.IO;
using System.Xml;

namespace Zentevik.LanmeBex.DataSDK.TwelveLead
{
    /// <summary>
    /// Reads a 12-lead document.
    /// </summary>
    public static class Reader12
    {
        /// <summary>
        /// Returns null when the stream holds no XML or a document of a schema version that is not
        /// read.
        /// </summary>
        public static IData12 Load(Stream s)
        {
            XmlDocument doc = new XmlDocument();
            try
            {
                doc.Load(s);
                return new Data12(doc);
            }
            catch (XmlException ex)
            {
                TraceLog.LogError("12-lead document is not XML: {0}", ex.Message);
            }
            catch (SchemaVersion12Exception ex)
            {
                TraceLog.LogError("12-lead document not read: {0}", ex.Message);
            }

            return null;
        }
    }
}
