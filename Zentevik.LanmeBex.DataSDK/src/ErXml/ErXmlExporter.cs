using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Zentevik.LanmeBex.DataSDK.Impl;

namespace Zentevik.LanmeBex.DataSDK.ErXml
{
	/// <summary>
	/// Writes an opened case into a folder as ErXml: Index.xml (deviceData), eventList.xml and
	/// waveFormList.xml with one sample file per waveForm.
	/// </summary>
	public static class ErXmlExporter
	{
		internal const string IndexFileName = "Index.xml";
		internal const string EventFileName = "eventList.xml";
		internal const string WaveFormFileName = "waveFormList.xml";

		/// <summary>
		/// Writes the case's device data, its events, each through its own Serialize, and its
		/// segments, each through its SerializeECGData, into folder, which is made when missing.
		/// </summary>
		public static void Export(IIncidentCase incident_case, string folder)
		{
			Directory.CreateDirectory(folder);
			IErXmlFileSet fileset = new ErXmlFolder(folder);

			IDeviceInfo device_info = incident_case.DeviceInfo;
			Write(fileset, IndexFileName, new deviceData
				{
					deviceInfo = new deviceDataDeviceInfo
						{
							deviceName = device_info.DeviceName,
							model = device_info.Model,
							serialNumber = device_info.SerialNumber,
							hardwareVersion = device_info.HardwareVersion,
							softwareVersion = device_info.SoftwareVersion,
							language = device_info.Language
						},
					use = new deviceDataUse
						{
							id = incident_case.IncidentCaseId,
							// Written as the clock shows it, without an offset that a reader
							// would turn into its own local time.
							realStartTime = DateTime.SpecifyKind(incident_case.StartTime, DateTimeKind.Unspecified),
							eventFile = EventFileName,
							waveFormFile = WaveFormFileName
						}
				});

			List<eventListEvt> evts = new List<eventListEvt>();
			foreach (IMonitorEvent ev in incident_case.Events)
			{
				Evt evt = new Evt(ev);
				IMonitorEvent_Internal ev_internal = ev as IMonitorEvent_Internal;
				if (ev_internal != null)
				{
					ev_internal.Serialize(evt);
				}
				evts.Add(evt.Element);
			}
			Write(fileset, EventFileName, new eventList { evt = evts.ToArray() });

			List<waveFormListWaveForm> wave_forms = new List<waveFormListWaveForm>();
			foreach (ECGDataSegment seg in incident_case.ECGDataSegments)
			{
				string file_name;
				long n_bytes = seg.SerializeECGData(fileset, out file_name);
				// Segments that wrote no samples are not listed.
				if (n_bytes > 0)
				{
					wave_forms.Add(new waveFormListWaveForm
						{
							file = file_name,
							lead = ECGLeadLUT.Lookup(seg.LeadID),
							channel = seg.ChannelID,
							startTime = seg.StartTime,
							sampleRate = seg.SampleRate,
							samples = (int)(n_bytes / 2),
							bitsPerSample = 16,
							bigEndian = seg.BigEndian,
							lsbUnit = seg.LSBUnit,
							unit = seg.Unit,
							scaleMax = seg.ScaleMax,
							scaleMin = seg.ScaleMin
						});
				}
			}
			Write(fileset, WaveFormFileName, new waveFormList { waveForm = wave_forms.ToArray() });
		}

		private static void Write<T>(IErXmlFileSet fileset, string file_name, T content)
		{
			using (Stream s = fileset.CreateFile(file_name))
			{
				new XmlSerializer(typeof(T)).Serialize(s, content);
			}
		}
	}
}
