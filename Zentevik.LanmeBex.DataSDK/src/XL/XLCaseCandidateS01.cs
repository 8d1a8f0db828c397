/*
 * Finds and packages an XL case stored as loose SCPLite files. CreateInstanceS01 reads an .s01
 * incident information file and accepts it only if the device model is an XL one. It then builds a
 * candidate keyed by the incident id, carrying the device timestamp. Load later gathers the
 * sibling files that share the .s01 file's base name, checks that the mandatory ones exist, and
 * writes them plus a serialized index into one Hic file in the data store. The .s01 file name kept
 * at construction links the two steps.
 */
namespace Zentevik.LanmeBex.DataSDK.XL
{
	using System;
	using System.IO;
	using Zentevik.LanmeBex.DataSDK.Common;
	using Zentevik.LanmeBex.DataSDK.SCPLite;
	using Zentevik.LanmeBex.DataSDK.Impl;

	using Zentevik.LanmeBex.DataSDK.Hic;

	/// <summary>
	/// caseid and path info of a candidate case that follows SCPLite data format. 
	/// Use the factory method CreateInstanceS01 to construct an instance of this class.
	/// </summary>
	internal class XLCaseCandidateS01 : XLCaseCandidate
	{
		/// <summary>
		/// File name, without directory, of the .s01 incident information file; Load strips its
		/// extension to find sibling files in FolderPath, and CaseFile returns it.
		/// </summary>
		private string mIncidentInformationFileName;

		// Do not construct instance of this class directly, use the CreateInstanceS01 static method instead.
		internal XLCaseCandidateS01(string case_id, string path, string filename, ICaseLoader case_loader, IDeviceInfo device_info) 
            : base(case_id, path, null, case_loader, device_info)
		{
            mIncidentInformationFileName = filename;
        }
        /// <summary>
        /// Returns null when the file is missing, when reading it throws (logged at verbose level
        /// only), or when its device model is not an XL model; otherwise the case id is the
        /// incident id read from the file.
        /// </summary>
        internal static XLCaseCandidateS01 CreateInstanceS01(string path, string file_name, ICaseLoader case_loader)
        {
            string file = System.IO.Path.Combine(path, file_name);

            if (System.IO.File.Exists(file))
            {
                try
                {
                    XLIncidentInformation incident_information = new XLIncidentInformation(file);

                    if (XLDeviceInfo.IsOfDevice(incident_information.DeviceInfo))
                    {
                        string incident_id = incident_information.IncidentID;
                        XLCaseCandidateS01 candidate = new XLCaseCandidateS01(incident_id, path, file_name, case_loader, incident_information.DeviceInfo);
                        // The incident timestamp comes from the device clock, so the candidate is
                        // marked as carrying a device-internal timestamp.
                        candidate.IncidentTimestampByDevice = incident_information.IncidentTimestamp;
                        candidate.SetTimestampType(TimestampType.DeviceInternal);
                        return candidate;
                    }

                }
                catch (Exception e)
                {
                    TraceLog.LogVerbose("SCPLite Checking for case candidate on file {0}, exception {1}", file, e);
                }
            }

            return null;
        } // CreateInstance
        /// <summary>
        /// Maps each SCPLite member code, which is passed to SCPLiteIndex.SetFilename, to the file
        /// extension searched for next to the candidate file.
        /// </summary>
        private static readonly Pair<ushort, string>[] FileExtensions = new Pair<ushort, string>[] {
			new Pair<ushort, string>(1, ".s01"),
			new Pair<ushort, string>(806, ".d06"),
			new Pair<ushort, string>(807, ".d07"),
			new Pair<ushort, string>(810, ".d10"),
			new Pair<ushort, string>(819, ".d19"),
			new Pair<ushort, string>(820, ".d20"),
			new Pair<ushort, string>(823, ".d23") };
		/// <summary>
		/// Create a Hic file under the LocalFileDataStore, and move file contents of this candidate into the new Hic file
		/// </summary> 
        public override bool Load(IDataStore data_store, string case_id)
		{
            string folder = FolderPath;
            try
            {
                DirectoryInfo dir = new DirectoryInfo(folder);

                if (dir.Exists)
                {
                    try
                    {
                        SCPLiteIndex index = new SCPLiteIndex();
                        HicMemberFilenameMap members = HicUtility.GetMemberFilenameMap();
                        // For a candidate file "inc7.s01" the prefix is "inc7", so the loop looks
                        // for inc7.s01, inc7.d06, inc7.d07 and so on.
                        string name_prefix = Path.GetFileNameWithoutExtension(mIncidentInformationFileName);
                        foreach (Pair<ushort, string> file_type in FileExtensions)
                        {
                            FileInfo[] files = dir.GetFiles(name_prefix + file_type.Second);
                            if (files != null && files.Length > 0)
                            {
                                // Only the first match is packaged and indexed; any extra matches
                                // are logged and ignored.
                                if (files.Length > 1)
                                {
                                    TraceLog.LogWarning("XL (s01): there are more than one file with extension {0} in {1}, using only {2}",
                                        file_type.Second, folder, files[0].Name);
                                }
                                members.Add(files[0].FullName, files[0].Name);
                                index.SetFilename(file_type.First, files[0].Name);
                            }
                        }
                        // Without these three members nothing is written and false is returned.
                        if (index.IncidentInformationFilename == null || index.ECGRhythmDataFilename == null || index.IncidentSummaryFilename == null)
                        {
                            TraceLog.LogWarning("One or more of the SCPLite mandatory files are missing, case id {0}, directory {1}, candidate file {2}",
                                case_id, folder, mIncidentInformationFileName);
                            return false;
                        }

                        // The Hic file is named after the case id given by the caller, not the
                        // incident id read from the file.
                        string dest_file = Path.Combine(data_store.Path, case_id + LocalFileDataStore.FILE_EXT);
                        using (IHicWriter hic_writer = HicUtility.GetWriter(dest_file))
                        {
                            // The member files are written first, then the index is added as its
                            // own member; disposing the writer closes the Hic file.
                            hic_writer.Create(members);

                            //create the index file,
                            using (Stream s = hic_writer.Add(SCPLiteIndex.MemberName))
                            {
                                index.Serialize(s);
                            }
                        }
                        return true;
                    }
                    catch (AlreadyExistException ae)
                    {
                        // Wraps the exception with the case id and store path, logs it, and
                        // rethrows it; the sibling general catch does not see this rethrow.
                        AlreadyExistException alreadyExistException =
                            new AlreadyExistException(ae, "case {0} already exists in local store {1}", case_id, data_store.Path);
                        TraceLog.LogException(alreadyExistException);
                        throw alreadyExistException;
                    }
                    catch (Exception e)
                    {
                        TraceLog.LogError("XL (S01) LoadExternalData for case {0}, path {1}, file {2} into {3}, exception {4}",
                            case_id, folder,
                            this.CaseFile, data_store.Path, e);
                        throw;
                    }
                }
            }
            catch (Exception )
            {
                throw;
            }
			// Reached only when the candidate's folder does not exist.
			return false;
		}
		/// <summary>
		/// Name of the incident information file of this candidate.
		/// </summary>
        public override string CaseFile
		{
			get 
			{
				return this.mIncidentInformationFileName;
			}
        }
    } // class XLCaseCandidateS01
} // namespace
