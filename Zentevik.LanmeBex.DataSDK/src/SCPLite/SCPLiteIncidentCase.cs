using System;
using System.IO;
using Zentevik.LanmeBex.DataSDK.Common;
using Zentevik.LanmeBex.DataSDK.Impl;

namespace Zentevik.LanmeBex.DataSDK.SCPLite
{
	/// <summary>
	/// Incident case of an SCPLite device, read from a stored archive through its index: the events
	/// of the incident summary and the ECG segments of the rhythm data. The device class reads the
	/// incident information into mInfo and decodes the events.
	/// </summary>
	internal abstract class SCPLiteIncidentCase : IncidentCaseHicBased
	{
		private static readonly bool sCheckSOS =
			AppConfigUtil.GetAppSetting("Zentevik.LanmeBex.DataSDK.SCPLite.SCPLiteIncidentCase.CheckSOS", "true") == "true";
		private static readonly bool sUsePCISampleCounts =
			AppConfigUtil.GetAppSetting("Zentevik.LanmeBex.DataSDK.SCPLite.SCPLiteIncidentCase.UsePCISampleCounts", "true") == "true";

		protected SCPLiteIncidentInformation mInfo;
		private SCPLiteIndex mIndexInfo;

		/// <summary>
		/// Throws UncongenialException when the archive holds no SCPLite index.
		/// </summary>
		protected SCPLiteIncidentCase(string hic_file) : base(hic_file)
		{
			using (Stream s = SubDataStream(SCPLiteIndex.MemberName))
			{
				if (s == null)
				{
					throw new UncongenialException("SCPLite", string.Format("No SCPLite index {0} in {1}", SCPLiteIndex.MemberName, Filename));
				}
				mIndexInfo = new SCPLiteIndex(s);
			}
		}

		protected SCPLiteIncidentCase(SCPLiteIncidentCase another) : base(another)
		{
			mInfo = another.mInfo;
			mIndexInfo = another.mIndexInfo;
		}

		/// <summary>
		/// Whether a segment start followed by a shock within 100 ms is dropped; application
		/// setting "Zentevik.LanmeBex.DataSDK.SCPLite.SCPLiteIncidentCase.CheckSOS", on unless set to another value than "true".
		/// </summary>
		public static bool CheckSOS
		{
			get { return sCheckSOS; }
		}

		/// <summary>
		/// Whether ECG segment starts are moved by the sample index of their neighbouring PCI
		/// segment start; application setting "Zentevik.LanmeBex.DataSDK.SCPLite.SCPLiteIncidentCase.UsePCISampleCounts".
		/// </summary>
		public static bool UsePCISampleCounts
		{
			get { return sUsePCISampleCounts; }
		}

		protected SCPLiteIndex IndexInfo
		{
			get { return mIndexInfo; }
		}

		protected abstract bool IsOfDevice(IDeviceInfo device_info);

		/// <summary>
		/// Decodes the event records that follow the incident summary's section header.
		/// </summary>
		protected abstract MonitorEventCollection DecodeEvents(Stream ev_stream);

		/// <summary>
		/// A file that cannot be read gives no events, which is logged.
		/// </summary>
		protected override MonitorEventCollection loadEvents()
		{
			try
			{
				using (Stream s = SubDataStream(IndexInfo.IncidentSummaryFilename))
				{
					new SCPLiteSectionHeader(s);
					return DecodeEvents(s);
				}
			}
			catch (Exception e)
			{
				TraceLog.LogError("Error decoding incident summary {0} for incident case {1}, Exception {2}", IndexInfo.IncidentSummaryFilename, mCaseId, e);
				return new MonitorEventCollection();
			}
		}

		/// <summary>
		/// One segment per ECG segment start, in time order: its sample index is the byte position of
		/// its first sample in the rhythm data, and it runs to the next start or the end of the data.
		/// </summary>
		protected override ECGDataSegmentCollection loadECGDataSegments()
		{
			ECGDataSegmentCollection list = new ECGDataSegmentCollection();
			string file_name = IndexInfo.ECGRhythmDataFilename;
			int data_length = (int)SubDataStreamLength(file_name) - SCPLiteSectionHeader.Size;

			MonitorEventCollection starts = Events.Select(new Predicate<IMonitorEvent>(IsECGStartEvent));
			starts.Sort();
			for (int i = 0; i < starts.Count; i++)
			{
				IStartOfSegmentEvent start = (IStartOfSegmentEvent)starts[i];
				int end = (i + 1 < starts.Count) ? ((IStartOfSegmentEvent)starts[i + 1]).SampleIndex : data_length;
				int n_samples = (Math.Min(end, data_length) - start.SampleIndex) / 2;
				if (n_samples > 0)
				{
					list.Add(new SCPLiteECGDataSegment(this, file_name, list.Count, start.Milliseconds, start.LeadID, start.SampleIndex, n_samples));
				}
			}
			return list;
		}

		private static bool IsECGStartEvent(IMonitorEvent ev)
		{
			IStartOfSegmentEvent start = ev as IStartOfSegmentEvent;
			return start != null && start.DataType == SegmentDataType.ECGData;
		}
	}
}
