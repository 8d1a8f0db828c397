/*
 * Finds incident files recorded by an FR2 device, turns each into a case candidate, and later
 * imports that candidate's files into a local data store. CreateInstance parses the incident file.
 * Only when its model reads as FR2 does it build a candidate holding the case id, folder, file
 * name, loader and device info, with the device's incident timestamp flagged as coming from the
 * device clock. Load then collects one file per known physioarchive extension from that folder. It
 * writes them into a single store file named after the case id, and adds an ancillary XML member
 * when pediatric pads or a start time are known.
 */
using System;
using System.IO;
using Zentevik.LanmeBex.DataSDK.Hic;
using Zentevik.LanmeBex.DataSDK.Impl;


namespace Zentevik.LanmeBex.DataSDK.FR2
{
    /// <summary>
    /// This is the Case cabdidate type for cases from FR2
    /// defibs. All cases are made up of essentially 
    /// raw (proprietary) data stored in one file. We make use of the 
    /// original file where possible.
    /// </summary>
    internal class FR2CaseCandidate
        : CaseCandidate
        , IFR2CaseCandidate
    {
        private string mCandidateId;
        private string mPath;
        private string mIncidentFilename;
        private ICaseLoader mCaseLoader;
        /// <summary>
        /// Stays null until the WithPediatricPads setter is used; null here together with no
        /// timestamp means Load writes no ancillary member.
        /// </summary>
        private bool? mWithPediatricPads = null;


        /// <summary>
        /// Construction
        /// </summary>
        /// <param name="case_id">case id</param>
        /// <param name="path">data file path</param>
        /// <param name="incident_file">file name</param>
        internal FR2CaseCandidate(string case_id, string path, string incident_file, ICaseLoader case_loader, IDeviceInfo device_info)
        {
            this.mCandidateId = case_id;
            this.mPath = path;
            this.mIncidentFilename = incident_file;
            this.mCaseLoader = case_loader;
            this.mDeviceInfo = device_info;
        }

        /// <summary>
        /// Confirm the .cod file is from a FR2 device and is a correct candidate
        /// for loading.  If so, create an object of this candidate class.
        /// </summary>
        /// <param name="incident_file">The file from which to read information
        /// for this recording.</param>
        /// <returns></returns>
        internal static FR2CaseCandidate CreateInstance(string incident_file, ICaseLoader case_loader)
        {
            // A missing file gives null without any attempt to parse it.
            if (File.Exists(incident_file))
            {
                try
                {
                    // Any exception while reading or parsing is caught below and logged only as
                    // verbose, so an unreadable or foreign file just produces no candidate.
                    FR2IncidentInformation ii = new FR2IncidentInformation(incident_file);

                    if (FR2DeviceInfo.IsOfDevice(ii.DeviceInfo))
                    {
                        string case_id = ii.IncidentID;

                        // The full path is split so the candidate keeps the folder that Load scans
                        // apart from the bare name reported as CaseFile.
                        string incident_file_path = Path.GetDirectoryName(incident_file);
                        string incident_filename = Path.GetFileName(incident_file);

                        FR2CaseCandidate candidate = new FR2CaseCandidate(case_id, incident_file_path, incident_filename, case_loader, ii.DeviceInfo);
                        candidate.IncidentTimestampByDevice = ii.IncidentTimestamp;

                        candidate.SetTimestampType(TimestampType.DeviceInternal);
            
                        return candidate;
                    }
                    else
                    {
                        TraceLog.LogVerbose("incident file {0} is not from FR2", incident_file);
                        return null;
                    }
                }
                catch (Exception e)
                {
                    TraceLog.LogVerbose("FR2 Checking for case candidate on file {0}, exception {1}", incident_file, e);
                }
            }
            return null;
        }


        // from CaseCandidate
        protected override ICaseLoader CaseLoader
        {
            // Returns the loader passed to the constructor; FR2Enabler passes itself.
            get { return mCaseLoader; }
        }


        /// <summary>
        /// Load files
        /// </summary>
        /// <param name="data_store"></param>
        /// <param name="case_id"></param>
        /// <returns></returns>
        public override bool Load(IDataStore data_store, string case_id)
        {
            try
            {
                DirectoryInfo dir = new DirectoryInfo(this.mPath);
                if (dir.Exists)
                {
                    try
                    {
                        HicMemberFilenameMap member_filename_map = HicUtility.GetMemberFilenameMap();
                        // Each extension contributes at most one member, added by its full path
                        // and its bare file name.
                        foreach (string ext in FR2FileExtensions)
                        {
                            FileInfo[] files = dir.GetFiles("*" + ext);
                            if ((files != null) && (files.Length > 0))
                            {
                                // With several matches only the first returned by GetFiles is used
                                // and the rest are only warned about; GetFiles does not promise
                                // any order.
                                if (files.Length > 1)
                                {
                                    TraceLog.LogWarning("FR2: there are more than one file with extension {0} in {1}, using only {2}", ext, this.mPath, files[0].Name);
                                }
                                member_filename_map.Add(files[0].FullName, files[0].Name);
                            }
                        }

                        // The store file sits in the data store folder and is named as the case id
                        // plus the local store's file extension.
                        string data_store_file = Path.Combine(data_store.Path, case_id + LocalFileDataStore.FILE_EXT);

                        using (IHicWriter writer = HicUtility.GetWriter(data_store_file))
                        {
                            writer.Create(member_filename_map);

                            // Either a pediatric pads value or a timestamp alone is enough to
                            // write ancillary.xml; the start time is copied only when a timestamp
                            // exists.
                            if (this.mWithPediatricPads != null || this.mTimestamp != null)
                            {
                                AncillaryFile ancillary = new AncillaryFile();
                                ancillary.WithPediatricPads = this.mWithPediatricPads;
                                if (this.mTimestamp != null)
                                {
                                    ancillary.SetRealStartTime(this.mTimestamp.Value, this.mTimestampType);
                                }
                                using (Stream stream = writer.Add("ancillary.xml"))
                                {
                                    ancillary.Serialize(stream);
                                }
                            }
                        }

                        return true;
                    }
                    catch (AlreadyExistException e)
                    {
                        // An existing case is wrapped in a new AlreadyExistException naming the
                        // case, which is logged and then thrown.
                        AlreadyExistException ae = new AlreadyExistException(e, "case {0} already exists in local store", case_id, data_store.Path);
                        TraceLog.LogException(ae);
                        throw ae;
                    }

                    catch (Exception e)
                    {
                        // Any other failure is logged with the case, folder, incident file and
                        // store path, then rethrown unchanged.
                        TraceLog.LogError("FR2 LoadExternalData for case {0}, path {1}, file {2} into {3}, exception {4}", case_id, this.mPath, CaseFile, data_store.Path, e);
                        throw;
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }

            // Reached only when the candidate's folder does not exist: nothing is written and
            // false is returned.
            return false;
        }

        #region IFR2CaseCandidate Members

        public override string CandidateId
        {
            get
            {
                return this.mCandidateId;
            }
        }

        public override string FolderPath
        {
            get
            {
                return this.mPath;
            }
        }

        public override string CaseFile
        {
            get
            {
                return this.mIncidentFilename;
            }
        }

        public override string Source
        {
            get { return "FR2"; }
        }

        /// <summary>
        /// Write-only; the stored value is read only by Load.
        /// </summary>
        public bool WithPediatricPads
        {
            set 
            {
                this.mWithPediatricPads = value;
            }
        }
        #endregion

        /// <summary>
        /// the list of physioarchive file extensions.
        /// </summary>
        private static readonly string[] FR2FileExtensions = new string[] { ".d06", ".d10", ".d23", ".d19", ".d32", ".d07", ".d44", ".d11", ".d88", ".s01" };
    }

}
