/*
 * Plugs XL recognition into the SCPLite enabler. It opens packaged Hic files as XL cases and scans
 * directories for loose XL cases, pairing .s00 and .s01 incident files so that each case is
 * offered once.
 */
namespace Zentevik.LanmeBex.DataSDK.XL
{
    using System;
    using System.IO;

    using Zentevik.LanmeBex.DataSDK.Common;
    using Zentevik.LanmeBex.DataSDK.Impl;
    using Zentevik.LanmeBex.DataSDK.SCPLite;


    /// <summary>
    /// Enables recognition of, and reading of XL and XLT data into the DataSDK. 
    /// </summary>
    internal class XLEnabler : SCPLiteEnabler
    {
        /// <summary>
        /// Returns null without logging when the file is not an XL case (UncongenialException);
        /// other failures are logged as errors and also yield null.
        /// </summary>
        public override IIncidentCase LoadIncidentCase(string hic_file)
        {
            try
            {
                return new XLIncidentCase(hic_file);
            }
            catch (UncongenialException)
            {
                // not an XL/XLT case
            }
            catch (Exception e)
            {
                TraceLog.LogError("Error loading XL case file {0}, exception {1}", hic_file, e);
            }
            return null;
        }
        /// <summary>
        /// level is the remaining recursion depth: 0 scans only dir, and 2 scans dir, its children
        /// and its grandchildren. Any exception is logged, and the candidates found so far are
        /// returned.
        /// </summary>
        protected override CaseCandidateCollection FerretForCases(DirectoryInfo dir, int level)
        {
            CaseCandidateCollection c = new CaseCandidateCollection();
            if (level >= 0)
            {
                try
                {
                    if (dir.Exists == true)
                    {
                        FileInfo[] s00s = dir.GetFiles("*.s00");
                        FileInfo[] s01s = dir.GetFiles("*.s01");
                        foreach (FileInfo f in s00s)
                        {
                            string file_name = f.Name;
                            XLCaseCandidate cand = XLCaseCandidate.CreateInstance(dir.FullName, file_name, this);
                            if (cand != null)
                            {
                                c.Add(cand);
                                // An .s01 with the same base name as an accepted .s00 (for example
                                // a.s00 and a.s01) is crossed out of s01s, so the loop below does
                                // not add the same case again.
                                string s01 = IoUtil.ReplaceFileExtension(file_name, ".s01");
                                for (int i = 0; i < s01s.Length; i++)
                                {
                                    if (s01s[i] != null && string.Compare(s01, s01s[i].Name, true) == 0)
                                    {
                                        s01s[i] = null;
                                        break;
                                    }
                                }
                            }
                        }
                        // Only .s01 files with no accepted .s00 partner are still non-null here.
                        for (int i = 0; i < s01s.Length; i++)
                        {
                            if (s01s[i] != null)
                            {
                                XLCaseCandidateS01 cand = XLCaseCandidateS01.CreateInstanceS01(dir.FullName, s01s[i].Name, this);
                                if (cand != null)
                                {
                                    c.Add(cand);
                                }
                            }
                        }
                    }
                    // Post-decrement: the test uses the current level, and the children get one
                    // less.
                    if (level-- > 0)
                    {
                        DirectoryInfo[] sub_dirs = dir.GetDirectories();
                        foreach (DirectoryInfo d in sub_dirs)
                        {
                            c.Add(FerretForCases(d, level));
                        }
                    }
                }
                catch (Exception e)
                {
                    TraceLog.LogWarning("SCPLiteEnabler.FerretForCases on {0}, exception {1}", dir.FullName, e);
                }
            }
            return c;
        }
    } // class XLEnabler of
}
