using System;
using System.IO;
using System.Linq;
using Zentevik.LanmeBex.DataSDK.Hic;
using Zentevik.LanmeBex.DataSDK.Impl;

namespace Zentevik.LanmeBex.DataSDK
{
	/// <summary>
	/// The SDK's entry: finds recordings with every device loader and opens stored cases with the
	/// first loader that accepts them. Loaders are asked by Priority, highest first.
	/// </summary>
	public static class CaseLoader
	{
		private static readonly ICaseLoader[] sLoaders = new ICaseLoader[]
			{
				new FR2.FR2Enabler(),
				new HS1.HS1Enabler(),
				new XL.XLEnabler(),
				new MRx.MRxEnabler(),
				new Solo.SoloEnabler(),
			}.OrderByDescending(loader => loader.Priority).ToArray();

		/// <summary>
		/// The recordings that any loader finds in path and, down to level subfolders, below it.
		/// </summary>
		public static CaseCandidateCollection FerretForCases(string path, int level)
		{
			CaseCandidateCollection candidates = new CaseCandidateCollection();
			foreach (ICaseLoader loader in sLoaders)
			{
				candidates.Add(loader.FerretForCases(path, level));
			}
			return candidates;
		}

		/// <summary>
		/// The case stored in archive, opened by the first loader that accepts it, or null.
		/// </summary>
		public static IIncidentCase LoadIncidentCase(string archive)
		{
			foreach (ICaseLoader loader in sLoaders)
			{
				try
				{
					IIncidentCase incident_case = loader.LoadIncidentCase(archive);
					if (incident_case != null)
					{
						return incident_case;
					}
				}
				catch (UncongenialException)
				{
				}
			}
			return null;
		}

		/// <summary>
		/// Records start_time as the start time of the case being written.
		/// </summary>
		internal static void SetIncidentCaseStartTime(IHicWriter writer, DateTime start_time, TimestampType type)
		{
			AncillaryFile ancillary = new AncillaryFile();
			ancillary.SetRealStartTime(start_time, type);
			using (Stream s = writer.Add(AncillaryFile.MemberName))
			{
				ancillary.Serialize(s);
			}
		}

		private static readonly ICaseLoader sMRxTsvCaseLoader = new MRx.MRxTsvEnabler();

		/// <summary>
		/// The loader that imports the MRx recordings found as .tsv files.
		/// </summary>
		public static ICaseLoader MRxTsvCaseLoader
		{
			get { return sMRxTsvCaseLoader; }
		}
	}
}
