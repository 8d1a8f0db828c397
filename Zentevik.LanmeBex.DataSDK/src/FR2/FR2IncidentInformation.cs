/*
 * Reads FR2 incident information with the SCP-Lite decoder, changing only how the three
 * software-version bytes become a string.
 */
using System.IO;

using Zentevik.LanmeBex.DataSDK;
using Zentevik.LanmeBex.DataSDK.Common;
using Zentevik.LanmeBex.DataSDK.SCPLite;

namespace Zentevik.LanmeBex.DataSDK.FR2
{
	internal class FR2IncidentInformation : SCPLiteIncidentInformation
	{
		public FR2IncidentInformation( string file_name) : base( file_name)
		{
		}

		public FR2IncidentInformation( Stream s) : base( s)
		{
		}

		protected override string ProcessSwVersion(byte[] data)
		{
			string version_string = AsciiEncoderUtil.GetStringNoNullCharTrimmed( data, 0, 3);
			// A dot goes before the last character: "12" becomes "1.2" and "123" becomes "12.3"; a
			// single character stays as is.
			if (version_string.Length>1) {
				// major version is one digit (we assume)
				version_string = version_string.Insert( version_string.Length-1, @".");
			}
			return version_string; 
		}
	}
}
