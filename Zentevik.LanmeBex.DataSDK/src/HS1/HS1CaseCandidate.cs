/*
 * Recognizes an HS1-family patient events file (.d23) and wraps it as a case candidate.
 * CreateInstance parses the file's device record and accepts it only when the device name belongs
 * to the HS1 family. It derives the candidate ID from the serial number and use record ID. Any
 * other file, or any failure while parsing, yields null rather than an exception. The candidate
 * keeps the folder's full path and the bare event file name for the supplied case loader.
 */
using System;
using System.IO;

using Zentevik.LanmeBex.DataSDK.Impl;
using Zentevik.LanmeBex.DataSDK.Hic;

namespace Zentevik.LanmeBex.DataSDK.HS1
{
    internal class HS1CaseCandidate : CaseCandidate
    {
        private string mCandidateId;
        private string mPath;
        private string mEventFile;
        ICaseLoader mCaseLoader;

        internal HS1CaseCandidate(string case_id, string path, string event_file, ICaseLoader case_loader, IDeviceInfo device_info)
        {
            mCandidateId = case_id;
            mPath = path;
            mEventFile = event_file;
            mCaseLoader = case_loader;
            mDeviceInfo = device_info;
        }

        internal static HS1CaseCandidate CreateInstance(string path, ICaseLoader case_loader)
        {
            if (path != null && File.Exists(path)) {
                string path_ext = Path.GetExtension(path);
                try {
                    // Compares three characters of the extension starting after the dot, ignoring
                    // case, so ".D23" matches; an empty extension makes the compare throw, which
                    // the catch below turns into a null result.
                    if (string.Compare("d23", 0, path_ext, 1, "d23".Length, true) == 0) {
                        using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read)) {
                            PatientEventsFile event_file = new PatientEventsFile(fs);
                            HS1DeviceInfo dev_info = new HS1DeviceInfo(event_file.DeviceInfoRec);
                            if (HS1DeviceInfo.IsOfDevice(dev_info)) {
                                string case_id = PatientUse.PatientUseID(event_file.SerialNum, event_file.UseRecordId, 0);
                                string event_name = Path.GetFileName(path);
                                // FolderPath holds the absolute directory while CaseFile holds
                                // only the file name, so both are needed to locate the file again.
                                DirectoryInfo parent = new DirectoryInfo(Path.GetDirectoryName(path));
                                return new HS1CaseCandidate(case_id, parent.FullName, event_name, case_loader, dev_info);
                            } else {
                                TraceLog.LogVerbose("HS1CaseCandidate: patient event file {0} is not of HS1 family device, but {1}", path, dev_info.DeviceName);
                            }
                        }
                    }
                } catch (Exception ex) {
                    TraceLog.LogVerbose("Tried {0} as HS1 PaientEventsFile, failed, Exception; {1}", path, ex);
                }
            }
            return null;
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
                return mEventFile;
            }
        }

        public override string Source {
            get {
                return "HS1";
            }
        }
    }
}
