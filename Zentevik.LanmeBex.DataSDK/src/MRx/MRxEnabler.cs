/*
 * Plugs MRx support into the ErXml device framework. It loads incident case files as
 * MRxIncidentCase and creates case candidates through MRxCaseCandidate. It also collects 12-lead
 * ECG data file names from event XML: it finds evt elements typed ecg12LeadAcquired and registers
 * their fileName values as candidate file members. The overload taking several event files also
 * gathers ecg12LeadDeleted names across all of them and drops those before registering. The
 * single-file overload registers every acquired name. Errors while scanning events are logged and
 * rethrown.
 */
using System;
using System.Collections.Specialized;
using Zentevik.LanmeBex.DataSDK;
using Zentevik.LanmeBex.DataSDK.Impl;
using Zentevik.LanmeBex.DataSDK.ErXmlDevice;

namespace Zentevik.LanmeBex.DataSDK.MRx
{
	#region MRxEnabler

	internal class MRxEnabler : ErXmlDeviceEnabler
	{
		#region Constructor
		internal MRxEnabler()
		{
		}
		#endregion Constructor

		#region Case Importing

		/// <summary>
		/// Returns null when loading fails. An UncongenialException is swallowed without logging,
		/// while any other exception is logged first.
		/// </summary>
		public override IIncidentCase LoadIncidentCase(string hic_file)
		{
			try
			{
				return new MRxIncidentCase(hic_file);
			}
			catch (UncongenialException)
			{
			}
			catch (Exception e)
			{
				TraceLog.LogError("Error loading MRx case file {0}, exception {1}", hic_file, e);
			}
			      
			return null;
		}
		#endregion
		protected override void Add12LeadDataFiles(Hic.HicMemberFilenameMap file_map, Xml.XmlAttributeSDKCollection ev_file_nodes)
		{
			StringCollection add_filenames = new StringCollection();
			StringCollection delete_filenames = new StringCollection();
			foreach (System.Xml.XmlAttribute ev_file_node in ev_file_nodes)
			{
				string ev_file = ev_file_node.Value;
				// Forward slashes become backslashes before the candidate document is loaded.
				ev_file = ev_file.Replace('/', '\\');
				try
				{
					System.Xml.XmlDocument ev_file_xd = LoadCandidateXmlDoc(ev_file);
					// A file that yields no document is skipped without contributing names.
					if (ev_file_xd != null)
					{
						Xml.XmlElementCollection ecg_12_lead_data_files = Xml.XmlUtil.SelectDescendentElementsWithAttributeValue(ev_file_xd.DocumentElement, "type", "ecg12LeadAcquired", new string[] {"evt"});
						foreach (System.Xml.XmlElement ecg_12_lead_data_file in ecg_12_lead_data_files)
						{
							Xml.XmlAttributeSDKCollection filename_nodes = Xml.XmlUtil.SelectDescendentAttributesWithQualifyingAttributeValue(ecg_12_lead_data_file, "type", "fileName", new string[] {"param", "value"});
							foreach (System.Xml.XmlAttribute filename_nodes_item in filename_nodes)
							{
								add_filenames.Add(filename_nodes_item.Value);
							}
						}

						Xml.XmlElementCollection ecg_12_lead_deleted_files = Xml.XmlUtil.SelectDescendentElementsWithAttributeValue(ev_file_xd.DocumentElement, "type", "ecg12LeadDeleted", new string[] {"evt"});
						foreach (System.Xml.XmlElement ecg_12_lead_deleted_file in ecg_12_lead_deleted_files)
						{
							Xml.XmlAttributeSDKCollection filename_nodes = Xml.XmlUtil.SelectDescendentAttributesWithQualifyingAttributeValue(ecg_12_lead_deleted_file, "type", "fileName", new string[] {"param", "value"});
							foreach (System.Xml.XmlAttribute filename_node in filename_nodes)
							{
								delete_filenames.Add(filename_node.Value);
							}
						}
					}
				}
				catch (Exception e)
				{
					TraceLog.LogError("Error processing for 12 lead data files in event file {0} at {1}: exception: {2}", ev_file, mCandidateExtPath, e);
					// Rethrowing aborts the whole scan. Names gathered from earlier files are
					// never registered, because registration happens only after the loop.
					throw;
				}
			}
			// Deletions are applied only after every event file is scanned, so a deletion in a
			// later file still cancels an acquisition in an earlier one. StringCollection.Remove
			// drops only the first match: a name acquired twice and deleted once is still
			// registered once.
			foreach (string delete_filename in delete_filenames)
			{
				add_filenames.Remove(delete_filename);
			}

			foreach (string add_filename in add_filenames)
			{
				AddCandidateFileMember(file_map, add_filename);
			}
		}

		/// <summary>
		/// Unlike the collection overload, this one does not look for ecg12LeadDeleted events, so
		/// every acquired name is registered.
		/// </summary>
		protected override void Add12LeadDataFiles(Hic.HicMemberFilenameMap file_map, string ev_file)
		{
			try
			{
				string ev_file_path = ev_file.Replace('/', '\\');
				System.Xml.XmlDocument evt_xml_document = LoadCandidateXmlDoc(ev_file_path);
				if (evt_xml_document != null)
				{
					Xml.XmlElementCollection ecg_12_lead_data_files = Xml.XmlUtil.SelectDescendentElementsWithAttributeValue(evt_xml_document.DocumentElement, "type", "ecg12LeadAcquired", new string[] {"evt"});
					Xml.XmlAttributeSDKCollection filename_nodes = new Xml.XmlAttributeSDKCollection();
					foreach (System.Xml.XmlElement ecg_12_lead_data_file in ecg_12_lead_data_files)
					{
						filename_nodes.Add(Xml.XmlUtil.SelectDescendentAttributesWithQualifyingAttributeValue(ecg_12_lead_data_file, "type", "fileName", new string[] {"param", "value"}));
					}
					foreach (System.Xml.XmlNode filename_node in filename_nodes)
					{
						AddCandidateFileMember(file_map, filename_node.Value);
					}
				}
			}
			catch (Exception e)
			{
				TraceLog.LogError("Error processing for 12 lead data files in event file {0} at {1}: exception: {2}", ev_file, mCandidateExtPath, e);
				throw;
			}
		}

		/// <summary>
		/// Passes this enabler so the candidate is tied back to it.
		/// </summary>
		protected override ICaseCandidate CreateCaseCandidate(string path)
		{
			return MRxCaseCandidate.CreateInstance(path, this);
		}
	}

	#endregion // MRxEnabler

}
