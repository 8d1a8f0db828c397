/*
 * Finds HS1 case files on disk, loads them as incident cases, and packs their companion files into
 * the local data store; the class also serves as its own case loader. LoadIncidentCase tries the
 * COD case type first and falls back to the plain type. LoadExternalCaseData gathers the files
 * that share the case file's base name into one archive, optionally stamping an overriding start
 * time. FerretForCases walks a directory tree down to a given depth and builds candidates from
 * .d23 files, paired with a .pud file when one exists, and from .d20/.ecz pairs split into patient
 * uses.
 */
namespace Zentevik.LanmeBex.DataSDK.HS1
{
    using System;
    using System.IO;

    using Common = Zentevik.LanmeBex.DataSDK.Common;
    using HicUtility = Zentevik.LanmeBex.DataSDK.Hic.HicUtility;
    using HicMemberFilenameMap = Zentevik.LanmeBex.DataSDK.Hic.HicMemberFilenameMap;
    using IHicWriter = Zentevik.LanmeBex.DataSDK.Hic.IHicWriter;
    using LocalFileDataStore = Zentevik.LanmeBex.DataSDK.Impl.LocalFileDataStore;
    using UncongenialException = Zentevik.LanmeBex.DataSDK.Impl.UncongenialException;

    internal class HS1Enabler : ICaseLoader
    {
        public HS1Enabler()
        {
        }

        /// <summary>
        /// Returns the enabler itself, so discovery and loading go through this one object.
        /// </summary>
        public ICaseLoader CaseLoader
        {
            get
            {
                return this;
            }
        }

        public int Priority
        {
            get
            {
                return 10;
            }
        }

        /// <summary>
        /// Tries two case types in a fixed order. An UncongenialException is swallowed without
        /// logging and moves on to the next type; any other exception is logged and then also falls
        /// through.
        /// </summary>
        public Zentevik.LanmeBex.DataSDK.IIncidentCase LoadIncidentCase(string hic_file)
        {
            try
            {
                return new HS1IncidentCaseCod(hic_file);
            }
            catch (UncongenialException)
            {
            }
            catch (Exception ex)
            {
                // The error is not rethrown, so a broken COD load still gets a second try as a
                // plain HS1 case.
                TraceLog.LogError("Error loading HS1 COD case file {0}, exception {1}", hic_file, ex);
            }

            try
            {
                return new HS1IncidentCase(hic_file);
            }
            catch (UncongenialException)
            {
            }
            catch (Exception ex)
            {
                TraceLog.LogError("Error loading HS1 case file {0}, exception {1}", hic_file, ex);
            }

            // Reached only when both constructors threw, so callers must handle null.
            return null;
        }

        public bool LoadExternalCaseData(string data_store, string ext_path, string ext_file, string case_id, out string data_store_file) // no overriding start time
        {
            // Passing null for the start time means no override is written into the archive.
            return LoadExternalCaseData(data_store, ext_path, ext_file, case_id, null, out data_store_file);
        }

        public bool LoadExternalCaseData(string data_store, string ext_path, string ext_file, string case_id, DateTime? overriding_start_time, out string data_store_file)
        {
            data_store_file = null;

            // A null case id fails before the file system is touched, and data_store_file stays
            // null.
            if (case_id == null)
            {
                return false;
            }

            try
            {
                DirectoryInfo cases_dir = new DirectoryInfo(ext_path);
                // If ext_path does not exist, nothing is created and the method falls through to
                // return false.
                if (cases_dir.Exists)
                {
                    try
                    {
                        // Only the files with the listed extensions that actually exist beside the
                        // case file are packed, each as a member named after the case id; missing
                        // ones are simply left out.
                        HicMemberFilenameMap case_files = HicUtility.GetMemberFilenameMap();
                        foreach (string ext in extensions)
                        {
                            String member = case_id + ext;
                            // Only the base name of ext_file is used, and its own directory is
                            // ignored. For example, ext_file "abc.d23", ext ".d06" and case id
                            // "K1" look for ext_path\abc.d06 and store it as member "K1.d06".
                            String file = Path.Combine(ext_path, Path.GetFileNameWithoutExtension(ext_file) + ext);
                            if (File.Exists(file))
                            {
                                case_files.Add(file, member);
                            }
                        }

                        // The archive path is built with a backslash separator plus the store's
                        // file extension, and is named after the case id, not the source file.
                        data_store_file = data_store + '\\' + case_id + LocalFileDataStore.FILE_EXT;
                        using (IHicWriter writer = HicUtility.GetWriter(data_store_file))
                        {
                            writer.Create(case_files);

                            // The start time is written while the writer is still open, before the
                            // using block disposes it.
                            if (overriding_start_time != null)
                            {
                                Zentevik.LanmeBex.DataSDK.CaseLoader.SetIncidentCaseStartTime(writer, (DateTime) overriding_start_time, Zentevik.LanmeBex.DataSDK.TimestampType.LoadtimeOverride);
                            }
                        }
                        return true;
                    }
                    catch (AlreadyExistException ex)
                    {
                        // The error is wrapped with a message naming the case, logged once, and
                        // rethrown, so callers still see it as an AlreadyExistException.
                        AlreadyExistException ex2 = new AlreadyExistException(ex, "case {0} already exists in local store", case_id, data_store);
                        TraceLog.LogException(ex2);
                        throw (ex2);
                    }
                    catch (Exception ex)
                    {
                        TraceLog.LogError("HS1 LoadExternalData for case {0}, path {1}, file {2} into {3}, exception {4}", case_id, ext_path, ext_file, data_store, ex);
                        // A bare throw keeps the original stack trace after logging the call's
                        // arguments.
                        throw;
                    }
                }
            }
            catch (Exception)
            {
                // Errors from outside the inner block, such as an invalid ext_path passed to
                // DirectoryInfo, reach the caller unlogged.
                throw;
            }

            return false;
        }

        /// <summary>
        /// Unlike loading, discovery never throws: a bad path is logged and yields an empty
        /// collection, not null.
        /// </summary>
        public CaseCandidateCollection FerretForCases(string path, int level)
        {
            try
            {
                DirectoryInfo ferret = new DirectoryInfo(path);
                if (ferret != null && ferret.Exists)
                {
                    return FerretForCases(ferret, level);
                }
            }
            catch (Exception ex)
            {
                TraceLog.LogError("HS1Enabler, FerretForCases on {0}, exception {1}", path, ex);
            }

            return new CaseCandidateCollection();
        }

        /// <summary>
        /// level is the remaining depth. With 0 only dir itself is scanned, 1 adds its direct
        /// subdirectories, and a negative value returns an empty collection.
        /// </summary>
        private CaseCandidateCollection FerretForCases(DirectoryInfo dir, int level)
        {
            CaseCandidateCollection candidates = new CaseCandidateCollection();

            if (level >= 0)
            {
                try
                {
                    if (dir.Exists)
                    {
                        FileInfo[] patient_files = dir.GetFiles("*.d23");
                        foreach (FileInfo FI in patient_files)
                        {
                            string extension = Path.GetExtension(FI.Name);

                            // skip files whose extension is longer than '.d23' but still matched by the search pattern
                            if (extension.Length == ".d23".Length)
                            {
                                ICaseCandidate cc = null;

                                // A .pud file with the same base name selects the COD candidate
                                // type. Null results from either factory are dropped.
                                string pud_file_name = Common.IoUtil.ReplaceFileExtension(FI.FullName, ".pud");
                                if (File.Exists(pud_file_name))
                                {
                                    cc = HS1CaseCandidateCod.CreateInstance(FI.FullName, pud_file_name, this);
                                }
                                else
                                {
                                    cc = HS1CaseCandidate.CreateInstance(FI.FullName, this);
                                }

                                if (cc != null)
                                {
                                    candidates.Add(cc);
                                }
                            }
                        }

                        FileInfo[] service_files = dir.GetFiles("*.d20");
                        foreach (FileInfo fi in service_files)
                        {
                            String historyFileName = fi.Name;
                            String eczFileName = Path.ChangeExtension(historyFileName, ".ecz");
                            // Using the exact file name as the search pattern serves as an
                            // existence check, and the first match is the one opened.
                            FileInfo[] eczFiles = dir.GetFiles(eczFileName);

                            // we can find event cases only if there is a counterpart ecz.
                            if (eczFiles.Length != 0)
                            {
                                using (FileStream historyStream = new FileStream(fi.FullName, FileMode.Open, FileAccess.Read))
                                {
                                    DeviceEventHistoryFile historyFile = new DeviceEventHistoryFile(historyStream);

                                    using (FileStream eczStream = new FileStream(eczFiles[0].FullName, FileMode.Open, FileAccess.Read))
                                    {
                                        ECZDataFile eczFile = new ECZDataFile(eczStream);

                                        // The history is split using the ECZ data. Only PatientUse
                                        // entries are kept, each tagged with the .d20 file's
                                        // directory and name so it can be found again.
                                        CaseCandidateCollection caseCandidates = historyFile.DivideUsage(eczFile);
                                        for (int index = 0; index < caseCandidates.Count; index++)
                                        {
                                            PatientUse patient = caseCandidates[index] as PatientUse;
                                            if (patient != null)
                                            {
                                                patient.SetCandidateFilePathInfo(fi.DirectoryName, fi.Name);
                                                candidates.Add(patient);
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // The post-decrement compares the old value and then recurses with one
                        // less. For example, level 2 scans dir, then its children with 1, then
                        // grandchildren with 0, and stops there.
                        if (level-- > 0)
                        {
                            DirectoryInfo[] subdirs = dir.GetDirectories();
                            foreach (DirectoryInfo subdir in subdirs)
                            {
                                candidates.Add(FerretForCases(subdir, level));
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A failure anywhere in this directory, such as an unreadable file or a denied
                    // listing, ends its scan. Candidates found so far are kept, and the remaining
                    // files and subdirectories are skipped.
                    TraceLog.LogWarning("HS1Enabler.FerretForCases on {0}, exception {1}", dir.FullName, ex);
                }
            }

            return candidates;
        }

        /// <summary>
        /// These companion extensions are the ones packed by LoadExternalCaseData, in this order.
        /// The list includes .d23, the case file type that discovery scans for.
        /// </summary>
        private static string[] extensions = { ".d23", ".d06", ".d07", ".d30" };
    }
}
