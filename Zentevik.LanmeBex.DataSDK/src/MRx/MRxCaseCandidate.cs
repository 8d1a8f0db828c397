using System;
using System.IO;
using Zentevik.LanmeBex.DataSDK.ErXml;
using Zentevik.LanmeBex.DataSDK.ErXmlDevice;

namespace Zentevik.LanmeBex.DataSDK.MRx
{
	/// <summary>
	/// An MRx recording found as a folder holding its index file; CreateInstance also finds .tsv files.
	/// </summary>
	internal class MRxCaseCandidate : ErXmlDeviceCaseCandidate
	{
		private MRxCaseCandidate(string case_id, string path, ICaseLoader case_loader, IDeviceInfo device_info)
			: base(case_id, path, case_loader, device_info)
		{
		}

		public override string Source
		{
			get { return "MRx"; }
		}

		/// <summary>
		/// The candidate of a .tsv file or of a folder holding an index; null for any other path, an
		/// index of another device or one without a case id.
		/// </summary>
		public static ICaseCandidate CreateInstance(string path, ICaseLoader case_loader)
		{
			if (File.Exists(path))
			{
				return string.Equals(Path.GetExtension(path), ".tsv", StringComparison.OrdinalIgnoreCase) ? MRxCaseCandidateTsv.CreateInstance(path) : null;
			}
			string index_file = Path.Combine(path, mIndexFileName);
			if (!File.Exists(index_file))
			{
				return null;
			}
			try
			{
				deviceData device_data;
				using (FileStream s = new FileStream(index_file, FileMode.Open, FileAccess.Read))
				{
					device_data = Deserializer.Deserialize<deviceData>(s);
				}
				if (!MRxDeviceInfo.IsOfDevice(device_data.deviceInfo.deviceName) || string.IsNullOrEmpty(device_data.use.id))
				{
					return null;
				}
				return new MRxCaseCandidate(device_data.use.id, path, case_loader, new ErXmlDeviceInfo(device_data.deviceInfo))
					{
						IncidentTimestampByDevice = device_data.use.realStartTime
					};
			}
			catch (Exception e)
			{
				TraceLog.LogVerbose("MRx checking for case candidate on index file {0}, exception {1}", index_file, e);
			}
			return null;
		}
	}
}
