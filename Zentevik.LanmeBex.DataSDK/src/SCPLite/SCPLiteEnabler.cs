using System;
using System.IO;
using Zentevik.LanmeBex.DataSDK.Impl;

namespace Zentevik.LanmeBex.DataSDK.SCPLite
{
	/// <summary>
	/// Base of the loaders of SCPLite devices: the device class finds its recordings in one folder
	/// and opens its stored cases.
	/// </summary>
	internal abstract class SCPLiteEnabler : ICaseLoader
	{
		#region ICaseLoader Members

		public abstract IIncidentCase LoadIncidentCase(string hic_file);

		public ICaseLoader CaseLoader
		{
			get { return this; }
		}

		public int Priority
		{
			get { return 70; }
		}

		/// <summary>
		/// Throws always; SCPLite recordings are imported through their case candidates.
		/// </summary>
		public bool LoadExternalCaseData(string data_store, string ext_path, string ext_file, string case_id, out string data_store_file)
		{
			throw new InternalException("SCPLite Enabler.LoadExternalCaseData should have never been called");
		}

		public bool LoadExternalCaseData(string data_store, string ext_path, string ext_file, string case_id, DateTime? overriding_start_time, out string data_store_file)
		{
			throw new InternalException("SCPLite Enabler.LoadExternalCaseData should have never been called");
		}

		/// <summary>
		/// A missing folder or an error gives an empty collection, never null.
		/// </summary>
		public CaseCandidateCollection FerretForCases(string path, int level)
		{
			try
			{
				DirectoryInfo dir = new DirectoryInfo(path);
				if (dir.Exists)
				{
					return FerretForCases(dir, level);
				}
			}
			catch (Exception e)
			{
				TraceLog.LogError("SCPLiteEnabler, FerretForCases on {0}, exception {1}", path, e);
			}
			return new CaseCandidateCollection();
		}

		#endregion

		/// <summary>
		/// Searches dir and, while level is above 0, its subfolders with one level less.
		/// </summary>
		protected abstract CaseCandidateCollection FerretForCases(DirectoryInfo dir, int level);
	}
}
