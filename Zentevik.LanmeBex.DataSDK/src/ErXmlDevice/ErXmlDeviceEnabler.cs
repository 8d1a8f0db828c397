using System;
using System.IO;
using System.Xml;
using Zentevik.LanmeBex.DataSDK.Hic;
using Zentevik.LanmeBex.DataSDK.Impl;
using Zentevik.LanmeBex.DataSDK.Xml;

namespace Zentevik.LanmeBex.DataSDK.ErXmlDevice
{
	/// <summary>
	/// Base of the loaders of ErXml recordings: a recording is a folder holding the index file,
	/// which names the event files and the waveform list; paths in the files are relative to the
	/// index, with '/' between folders.
	/// </summary>
	public abstract class ErXmlDeviceEnabler : ICaseLoader
	{
		/// <summary>
		/// The folder of the recording being imported.
		/// </summary>
		protected string mCandidateExtPath;

		/// <summary>
		/// The file of the recording being imported, or null when it does not exist.
		/// </summary>
		protected System.Xml.XmlDocument LoadCandidateXmlDoc(string file)
		{
			string path = CandidateFilePath(file);
			if (!File.Exists(path))
			{
				return null;
			}
			XmlDocument doc = new XmlDocument();
			using (FileStream s = new FileStream(path, FileMode.Open, FileAccess.Read))
			{
				doc.Load(s);
			}
			return doc;
		}

		/// <summary>
		/// Packs the file of the recording being imported under its relative name; a missing file
		/// is logged and left out.
		/// </summary>
		protected void AddCandidateFileMember(Zentevik.LanmeBex.DataSDK.Hic.HicMemberFilenameMap file_map, string file)
		{
			string path = CandidateFilePath(file);
			if (File.Exists(path))
			{
				file_map.Add(path, file.Replace('\\', '/'));
			}
			else
			{
				TraceLog.LogWarning("{0} named by the recording in {1} does not exist", file, mCandidateExtPath);
			}
		}

		private string CandidateFilePath(string file)
		{
			return Path.Combine(mCandidateExtPath, file.Replace('\\', '/').Replace('/', Path.DirectorySeparatorChar));
		}

		#region ICaseLoader Members

		public virtual IIncidentCase LoadIncidentCase(string hic_file)
		{
			return null;
		}

		public ICaseLoader CaseLoader
		{
			get { return this; }
		}

		public int Priority
		{
			get { return 50; }
		}

		public bool LoadExternalCaseData(string data_store, string ext_path, string ext_file, string case_id, out string data_store_file)
		{
			return LoadExternalCaseData(data_store, ext_path, ext_file, case_id, null, out data_store_file);
		}

		/// <summary>
		/// Packs the index ext_file in ext_path, its event files, its waveform list with the sample
		/// files it names and the device's 12-lead files into the archive case_id in data_store;
		/// false when the index is gone. Throws AlreadyExistException when the case is stored.
		/// Imports through one loader run one at a time, as mCandidateExtPath holds the one in hand.
		/// </summary>
		public virtual bool LoadExternalCaseData(string data_store, string ext_path, string ext_file, string case_id, DateTime? overriding_start_time, out string data_store_file)
		{
			lock (this)
			{
				return LoadCandidate(data_store, ext_path, ext_file, case_id, overriding_start_time, out data_store_file);
			}
		}

		private bool LoadCandidate(string data_store, string ext_path, string ext_file, string case_id, DateTime? overriding_start_time, out string data_store_file)
		{
			data_store_file = null;
			mCandidateExtPath = ext_path;
			XmlDocument index = LoadCandidateXmlDoc(ext_file);
			if (index == null)
			{
				return false;
			}
			HicMemberFilenameMap file_map = HicUtility.GetMemberFilenameMap();
			AddCandidateFileMember(file_map, ext_file);
			XmlAttributeSDKCollection ev_file_nodes = SelectAttributes(index, "eventFile");
			foreach (XmlAttribute ev_file in ev_file_nodes)
			{
				AddCandidateFileMember(file_map, ev_file.Value);
			}
			foreach (XmlAttribute wf_file in SelectAttributes(index, "waveFormFile"))
			{
				AddCandidateFileMember(file_map, wf_file.Value);
				XmlDocument wf_list = LoadCandidateXmlDoc(wf_file.Value);
				if (wf_list != null)
				{
					foreach (XmlAttribute sample_file in SelectAttributes(wf_list, "file"))
					{
						AddCandidateFileMember(file_map, sample_file.Value);
					}
				}
			}
			Add12LeadDataFiles(file_map, ev_file_nodes);

			data_store_file = Path.Combine(data_store, case_id + LocalFileDataStore.FILE_EXT);
			using (IHicWriter writer = HicUtility.GetWriter(data_store_file))
			{
				writer.Create(file_map);
				if (overriding_start_time != null)
				{
					Zentevik.LanmeBex.DataSDK.CaseLoader.SetIncidentCaseStartTime(writer, overriding_start_time.Value, TimestampType.LoadtimeOverride);
				}
			}
			return true;
		}

		/// <summary>
		/// The recordings in path (the folder and each of its files) and, down to level subfolders,
		/// below it; never null.
		/// </summary>
		public CaseCandidateCollection FerretForCases(string path, int level)
		{
			CaseCandidateCollection candidates = new CaseCandidateCollection();
			try
			{
				if (level >= 0 && Directory.Exists(path))
				{
					AddCandidate(candidates, path);
					foreach (string file in Directory.GetFiles(path))
					{
						AddCandidate(candidates, file);
					}
					if (level > 0)
					{
						foreach (string dir in Directory.GetDirectories(path))
						{
							candidates.Add(FerretForCases(dir, level - 1));
						}
					}
				}
			}
			catch (Exception e)
			{
				TraceLog.LogError("{0}, FerretForCases on {1}, exception {2}", GetType().Name, path, e);
			}
			return candidates;
		}

		#endregion

		/// <summary>
		/// The candidate of path, a folder or a file, or null when it is no recording of the device.
		/// </summary>
		protected virtual ICaseCandidate CreateCaseCandidate(string path)
		{
			return null;
		}

		/// <summary>
		/// Adds the 12-lead files that the event files name; each event file goes to the overload
		/// for one file.
		/// </summary>
		protected virtual void Add12LeadDataFiles(Zentevik.LanmeBex.DataSDK.Hic.HicMemberFilenameMap file_map, Zentevik.LanmeBex.DataSDK.Xml.XmlAttributeSDKCollection ev_file_nodes)
		{
			foreach (XmlAttribute ev_file in ev_file_nodes)
			{
				Add12LeadDataFiles(file_map, ev_file.Value);
			}
		}

		/// <summary>
		/// Adds the 12-lead files that the event file names: none for a device without them.
		/// </summary>
		protected virtual void Add12LeadDataFiles(Zentevik.LanmeBex.DataSDK.Hic.HicMemberFilenameMap file_map, string ev_file)
		{
		}

		private void AddCandidate(CaseCandidateCollection candidates, string path)
		{
			ICaseCandidate candidate = CreateCaseCandidate(path);
			if (candidate != null)
			{
				candidates.Add(candidate);
			}
		}

		private static XmlAttributeSDKCollection SelectAttributes(XmlDocument doc, string name)
		{
			XmlAttributeSDKCollection attributes = new XmlAttributeSDKCollection();
			foreach (XmlAttribute attribute in doc.SelectNodes("//@" + name))
			{
				attributes.Add(attribute);
			}
			return attributes;
		}
	}
}
