/*
 * Recognizes an HS1-family case stored as Cod files, identified by a .pud file with a matching
 * .tim file, and imports it into a local data store. CreateInstance reads the device info from the
 * .pud and the incident start time from the .tim, and builds the candidate ID from both. Load
 * packs every existing sibling file sharing the .pud's base name into one archive in the store. It
 * adds an ancillary.xml with the start time when one is known. A failed load removes the partly
 * written archive.
 */
using System;
using System.IO;

using Zentevik.LanmeBex.DataSDK.Impl;
using Zentevik.LanmeBex.DataSDK.Hic;
using Zentevik.LanmeBex.DataSDK.Common;

namespace Zentevik.LanmeBex.DataSDK.HS1
{
    internal class HS1CaseCandidateCod : CaseCandidate
    {
        protected string mCandidateId;
        protected string mPath;
        protected string mPudFile;
        protected ICaseLoader mCaseLoader;

        internal HS1CaseCandidateCod(string case_id, string path, string pud_file, ICaseLoader case_loader, IDeviceInfo device_info)
        {
            mCandidateId = case_id;
            mPath = path;
            mPudFile = pud_file;
            mCaseLoader = case_loader;
            mDeviceInfo = device_info;
        }

        internal static HS1CaseCandidateCod CreateInstance(string event_path, string pud_path, ICaseLoader case_loader)
        {
            if (pud_path != null && File.Exists(pud_path) && event_path != null && File.Exists(event_path)) {
                try {
                    // The .tim file must exist under the .pud's base name; without it no candidate
                    // is made.
                    string tim_path = IoUtil.ReplaceFileExtension(pud_path, ".tim");
                    if (File.Exists(pud_path) && File.Exists(tim_path)) {
                        using (FileStream fs = new FileStream(pud_path, FileMode.Open, FileAccess.Read)) {
                            CodPudFile pud = new CodPudFile(fs,(int)fs.Length);
                            IDeviceInfo dev_info = pud.DeviceInfo;
                            if (HS1DeviceInfo.IsOfDevice(dev_info)) {
                                // The event file is opened and closed unread, so one that cannot
                                // be opened for reading throws into the catch below and yields
                                // null.
                                using (new FileStream(event_path, FileMode.Open, FileAccess.Read)) {
                                    using (FileStream fs_tim = new FileStream(tim_path, FileMode.Open, FileAccess.Read)) {
                                        TimFile tim = new TimFile(fs_tim);
                                        DateTime timestamp = tim.IncidentStartTime;
                                        // The ID is the serial number, a dash and the 14-digit
                                        // start time, so two incidents on one device get distinct
                                        // IDs only when their start times differ by at least a
                                        // second.
                                        string case_id = string.Format("{0}-{1}",dev_info.SerialNumber, timestamp.ToString("yyyyMMddHHmmss"));
                                        DirectoryInfo parent = new DirectoryInfo(Path.GetDirectoryName(tim_path));
                                        HS1CaseCandidateCod retval = new HS1CaseCandidateCod(case_id, parent.FullName, Path.GetFileName(pud_path), case_loader, dev_info);
                                        retval.SetTimestamp(timestamp);
                                        return retval;
                                    }
                                }
                            } else {
                                TraceLog.LogVerbose("HS1CaseCandidateCod: pud file {0} is not of HS1 family device, but {1}", pud_path, dev_info.DeviceName);
                            }
                        }
                    }
                } catch (Exception ex) {
                    TraceLog.LogVerbose("Tried {0} as HS1 pud file, failed, Exception; {1}", pud_path, ex);
                }
            }
            return null;
        }

        /// <summary>
        /// Member files copied into the archive: any file in the case folder named with the .pud
        /// base name plus one of these extensions.
        /// </summary>
        static string[] extensions = { ".pud", ".d23", ".d06", ".d07", ".d30" };

        public override bool Load(IDataStore data_store, string case_id)
        {
            // Returns false without writing anything when case_id is null or the case folder does
            // not exist.
            if (case_id == null) {
                return false;
            }

            // filename stays non-null only while an archive this call created may be incomplete;
            // the finally block deletes whatever it still names.
            string filename = null;
            try {
                DirectoryInfo parent = new DirectoryInfo(FolderPath);
                if (parent.Exists) {
                    try {
                        HicMemberFilenameMap map = HicUtility.GetMemberFilenameMap();
                        string pud_name = Path.GetFileNameWithoutExtension(mPudFile);
                        // Extensions whose file is absent are skipped, so the archive holds only
                        // what exists; a folder with only X.pud and X.d06 yields two members.
                        foreach (string ext in extensions) {
                            string member_name = pud_name + ext;
                            string full_path = Path.Combine(mPath, member_name);
                            if (File.Exists(full_path)) {
                                map.Add(full_path, member_name);
                            }
                        }
                        // The archive is named by the case ID plus the store's file extension; any
                        // exception before this assignment leaves nothing to delete.
                        filename = Path.Combine(data_store.Path, case_id + LocalFileDataStore.FILE_EXT);
                        using (IHicWriter hic = Zentevik.LanmeBex.DataSDK.Hic.HicUtility.GetWriter(filename)) {
                            hic.Create(map);
                            // ancillary.xml is added only when a timestamp was set, carrying it
                            // together with its timestamp type.
                            if (IncidentTimestamp != null) {
                                AncillaryFile af = new AncillaryFile();
                                af.SetRealStartTime((DateTime)(IncidentTimestamp), mTimestampType);
                                using (Stream stream = hic.Add("ancillary.xml")) {
                                    af.Serialize(stream);
                                }
                            }
                        }
                        // Cleared after the writer is disposed, so the finished archive survives
                        // the finally block.
                        filename = null;
                        return true;
                    } catch (AlreadyExistException e0) {
                        // The archive is not this import's, so the finally block must leave it.
                        filename = null;
                        AlreadyExistException e = new AlreadyExistException(e0, "case {0} already exists in local store {1}", case_id, data_store.Path);
                        TraceLog.LogException(e);
                        throw e;
                    } catch (Exception ex) {
                        TraceLog.LogError("HS1CandidateCod Load for case {0}, path {1}, file {2} into {3}, exception {4}", case_id, FolderPath, CaseFile, data_store, ex);
                        throw;
                    }
                }
            } catch (Exception) {
                throw;
            } finally {
                if (filename != null) {
                    File.Delete(filename);
                }
            }
            return false;
        }

        private static void AddFile(IHicWriter hic, string file_name, FileHeader f) {
            if (hic != null && f != null) {
                using(Stream stream = hic.Add(file_name)) {
                    f.Serialize(stream);
                }
            }
        }

        protected override ICaseLoader CaseLoader {
            get {
                return mCaseLoader;
            }
        }

        public override string CandidateId {
            get {
                return mCandidateId;
            }
        }

        public override string FolderPath {
            get {
                return mPath;
            }
        }

        public override string CaseFile {
            get {
                return mPudFile;
            }
        }

        public override string Source {
            get {
                return "HS1";
            }
        }
    }
}
