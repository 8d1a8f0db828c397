using Zentevik.LanmeBex.DataSDK.Impl;
using Zentevik.LanmeBex.DataSDK.ErXml;

namespace Zentevik.LanmeBex.DataSDK.Solo
{
	internal class SoloEnabler : ErXmlDevice.ErXmlDeviceEnabler
	{
		internal SoloEnabler()
		{
		}

		/// <summary>
		/// Returns null, without logging, when the file belongs to another device, and logs any
		/// other load failure.
		/// </summary>
		public override IIncidentCase LoadIncidentCase(string hic_file)
		{
			try
			{
				return new SoloIncidentCase(hic_file);
			}
			catch (UncongenialException)
			{
				// This is a "normal" exception to indicate this enabler is not responsible
				// for loading the incident case.
			}
			catch (System.Exception exptn)
			{
				TraceLog.LogError("Error, loading Solo case file {0}, exception {1}", hic_file, exptn);
			}

			return null;
		}

		protected override ICaseCandidate CreateCaseCandidate(string path)
		{
			// This enabler is passed as the case loader for the candidate.
			return SoloCaseCandidate.CreateInstance(path, this);
		}

	}
}
