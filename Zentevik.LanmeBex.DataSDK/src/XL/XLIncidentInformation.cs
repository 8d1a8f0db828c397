/*
 * Reads SCPLite incident information from a file or a stream, normalising the XL model name.
 */
namespace Zentevik.LanmeBex.DataSDK.XL
{
	using System.IO;

	using Zentevik.LanmeBex.DataSDK.Common;
	using Zentevik.LanmeBex.DataSDK.SCPLite;

	/// <summary>
	/// Implementation of XL incident information 
	/// </summary>
	internal class XLIncidentInformation : SCPLiteIncidentInformation
	{
		public XLIncidentInformation(string file_name) : base(file_name)
		{
		}

		public XLIncidentInformation(Stream s) : base(s)
		{
		}
        /// <summary>
        /// Exact, case-sensitive match: "Semi-AED" is reported as "Heartstream XLT"; any other
        /// value, including null, passes through unchanged.
        /// </summary>
        protected override string ProcessModelNumber(string raw_model_number)
        {
            if (raw_model_number == "Semi-AED")
            {
                return "Heartstream XLT";
            }
            return raw_model_number;
        }
    } // class XLIncidentInformation
}
