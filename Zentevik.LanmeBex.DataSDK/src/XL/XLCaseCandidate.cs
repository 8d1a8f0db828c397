using System;
using System.Collections.Generic;
using System.IO;
using Zentevik.LanmeBex.DataSDK.Hic;
using Zentevik.LanmeBex.DataSDK.Impl;
using Zentevik.LanmeBex.DataSDK.SCPLite;

namespace Zentevik.LanmeBex.DataSDK.XL
{
	/// <summary>
	/// An XL/XLT recording found through its index file (.s00), which names the recording's files.
	/// Use the factory method CreateInstance to construct an instance of this class.
	/// </summary>
	internal class XLCaseCandidate : CaseCandidate
	{
		private string mCandidateId;
		private string mPath;
		private string mFile;
		private ICaseLoader mCaseLoader;

		internal XLCaseCandidate(string case_id, string path, string file, ICaseLoader case_loader, IDeviceInfo device_info)
		{
			mCandidateId = case_id;
			mPath = path;
			mFile = file;
			mCaseLoader = case_loader;
			mDeviceInfo = device_info;
		}

		/// <summary>
		/// Returns null when the index cannot be read, names no readable incident information, or
		/// names a model outside the XL family; read failures are only logged at verbose level.
		/// </summary>
		internal static XLCaseCandidate CreateInstance(string path, string file_name, ICaseLoader case_loader)
		{
			string file = Path.Combine(path, file_name);
			try
			{
				SCPLiteIndex index = ReadIndex(file);
				if (index.IncidentInformationFilename != null)
				{
					XLIncidentInformation info = new XLIncidentInformation(Path.Combine(path, index.IncidentInformationFilename));
					if (XLDeviceInfo.IsOfDevice(info.DeviceInfo))
					{
						XLCaseCandidate candidate = new XLCaseCandidate(info.IncidentID, path, file_name, case_loader, info.DeviceInfo);
						candidate.IncidentTimestampByDevice = info.IncidentTimestamp;
						candidate.SetTimestampType(TimestampType.DeviceInternal);
						return candidate;
					}
				}
			}
			catch (Exception e)
			{
				TraceLog.LogVerbose("SCPLite Checking for case candidate on file {0}, exception {1}", file, e);
			}
			return null;
		}

		private static SCPLiteIndex ReadIndex(string file)
		{
			using (Stream s = File.OpenRead(file))
			{
				return new SCPLiteIndex(s);
			}
		}

		/// <summary>
		/// Creates a Hic file under the data store holding the files the index names and a new
		/// index of those found; false when the folder is gone or a mandatory file is missing.
		/// </summary>
		public override bool Load(IDataStore data_store, string case_id)
		{
			if (!Directory.Exists(mPath))
			{
				return false;
			}
			try
			{
				SCPLiteIndex index = new SCPLiteIndex();
				HicMemberFilenameMap members = HicUtility.GetMemberFilenameMap();
				foreach (KeyValuePair<ushort, string> f in ReadIndex(Path.Combine(mPath, mFile)).Filenames)
				{
					string full_path = Path.Combine(mPath, f.Value);
					if (File.Exists(full_path))
					{
						members.Add(full_path, f.Value);
						index.SetFilename(f.Key, f.Value);
					}
				}
				if (index.IncidentInformationFilename == null || index.ECGRhythmDataFilename == null || index.IncidentSummaryFilename == null)
				{
					TraceLog.LogWarning("One or more of the SCPLite mandatory files are missing, case id {0}, directory {1}, candidate file {2}",
						case_id, mPath, mFile);
					return false;
				}

				string dest_file = Path.Combine(data_store.Path, case_id + LocalFileDataStore.FILE_EXT);
				using (IHicWriter hic_writer = HicUtility.GetWriter(dest_file))
				{
					hic_writer.Create(members);
					using (Stream s = hic_writer.Add(SCPLiteIndex.MemberName))
					{
						index.Serialize(s);
					}
				}
				return true;
			}
			catch (AlreadyExistException ae)
			{
				AlreadyExistException already_exist = new AlreadyExistException(ae, "case {0} already exists in local store {1}", case_id, data_store.Path);
				TraceLog.LogException(already_exist);
				throw already_exist;
			}
			catch (Exception e)
			{
				TraceLog.LogError("XL LoadExternalData for case {0}, path {1}, file {2} into {3}, exception {4}",
					case_id, mPath, mFile, data_store.Path, e);
				throw;
			}
		}

		protected override ICaseLoader CaseLoader
		{
			get { return mCaseLoader; }
		}

		public override string CandidateId
		{
			get { return mCandidateId; }
		}

		public override string FolderPath
		{
			get { return mPath; }
		}

		/// <summary>
		/// Name of the index file of this candidate.
		/// </summary>
		public override string CaseFile
		{
			get { return mFile; }
		}

		public override string Source
		{
			get { return "XL"; }
		}
	}
}
