/*
 * Acts as the FR2 case loader. It scans directory trees for incident files and offers an FR2 case
 * candidate for each file that parses as FR2. It also opens an incident file directly as an FR2
 * incident case. Failures while scanning or loading are logged and become empty results or null
 * instead of being thrown.
 */
using System;
using System.IO;
using Zentevik.LanmeBex.DataSDK.Impl;


namespace Zentevik.LanmeBex.DataSDK.FR2
{
	/// <summary>
	/// Enable a FR2 IncidentCase -- identification, loading.
	/// </summary>
	internal class FR2Enabler
        : ICaseLoader
	{
		public FR2Enabler() 
		{
		}

        #region ICaseLoader Members

        public ICaseLoader CaseLoader
        {
            // The enabler is its own loader, and each candidate it creates receives this instance.
            get { return this; }
        }

        public int Priority 
        {
            get { return 80; }
        }

		/// <summary>
		/// Load a FR2 .cod Incident Case
		/// </summary>
		/// <param name="cod_file">The file name of the .cod case file</param>
		/// <returns>IIncidentCase object or null if not of correct type</returns>
		public IIncidentCase LoadIncidentCase(string cod_file)
		{
			try
			{
				// UncongenialException is swallowed without logging and any other failure is
				// logged as an error; both end in null.
				return new FR2IncidentCase(cod_file);
			}
			catch (UncongenialException)
			{
			}
			catch (Exception e)
			{
                TraceLog.LogError("Error loading FR2 case file {0}, exception {1}", cod_file, e);
			}
			return null;
		}

		public bool LoadExternalCaseData(string data_store, string ext_path
			, string ext_file, string case_id, out string data_store_file)
		{
            // Both overloads always throw InternalException.
            throw new InternalException("FR2 Enabler.LoadExternalCaseData should have never been called");
		}

        public bool LoadExternalCaseData(string data_store, string ext_path
            , string ext_file, string case_id, DateTime? overriding_start_time, out string data_store_file)
        {
            throw new InternalException("FR2 Enabler.LoadExternalCaseData should have never been called");
        }

        #endregion

        #region ICasePathLoader Members

		public CaseCandidateCollection FerretForCases(string path, int level)
		{
			try
			{
				DirectoryInfo di = new DirectoryInfo(path);
				// A path that does not exist, or any error while scanning it, yields an empty
				// collection.
				if (di != null && di.Exists)
				{
					return FerretForCases(di, level);
				}
			}
            catch (Exception e)
            {
                TraceLog.LogError("FR2Enabler, FerretForCases on {0}, exception {1}", path, e);
            }
            return new CaseCandidateCollection();
        }

		
		private CaseCandidateCollection 
			FerretForCases(DirectoryInfo dir, int level)
		{
			CaseCandidateCollection ccc = new CaseCandidateCollection();

            // level is the remaining depth: a negative level returns an empty collection and 0
            // scans only this folder.
            if (level >= 0)
            {
                try
                {
                    if (dir.Exists)
                    {
                        FileInfo[] fiarray = dir.GetFiles("*" + FR2IncidentCase.IncidentFileExtension);
                        foreach (FileInfo fi in fiarray)
                        {
                            // use a factory
                            FR2CaseCandidate cand = FR2CaseCandidate.CreateInstance(fi.FullName, this);
                            if (cand != null)
                            {
                                ccc.Add(cand);
                            }
                        }
                    }

                    // The test uses the value before the decrement, so children get one less:
                    // level 2 scans the folder, its children at 1 and its grandchildren at 0.
                    if (level-- > 0)
                    {
                        DirectoryInfo[] diarray = dir.GetDirectories();
                        foreach (DirectoryInfo di in diarray)
                        {
                            ccc.Add(FerretForCases(di, level));
                        }
                    }
                }
                catch (Exception e)
                {
                    // An error part-way keeps the candidates already added from this subtree, and
                    // the caller goes on with the remaining sibling folders.
                    TraceLog.LogWarning("FR2Enabler.FerretForCases on {0}, exception {1}", dir.FullName, e);
                }
            }
			return ccc;
		}
        #endregion
    }
}
