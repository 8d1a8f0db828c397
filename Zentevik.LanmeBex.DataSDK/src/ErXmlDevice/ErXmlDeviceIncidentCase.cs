using System;
using System.IO;
using Zentevik.LanmeBex.DataSDK.ErXml;
using Zentevik.LanmeBex.DataSDK.Impl;

namespace Zentevik.LanmeBex.DataSDK.ErXmlDevice
{
	/// <summary>
	/// A case stored from an ErXml recording: the index member gives the device, case id and start
	/// time and names the event file (events and vital signs, read through EventParser) and the
	/// waveform list (one segment per waveForm, made by CreateECGDataSegment).
	/// </summary>
	public abstract class ErXmlDeviceIncidentCase : IncidentCaseHicBased
	{
		private deviceData mDeviceData;

		/// <summary>
		/// Throws UncongenialException when the archive holds no index or IsOfDevice refuses its device.
		/// </summary>
		protected ErXmlDeviceIncidentCase(string hic_file_name)
			: base(hic_file_name)
		{
			LoadCaseInformation();
		}

		protected ErXmlDeviceIncidentCase(ErXmlDeviceIncidentCase another)
			: base(another)
		{
			mDeviceData = another.mDeviceData;
		}

		protected virtual bool IsOfDevice(IDeviceInfo device_info)
		{
			return false;
		}

		protected virtual IEventParser EventParser { get; }

		/// <summary>
		/// The segment of a waveForm, or null when the device keeps none.
		/// </summary>
		protected virtual ErXmlDeviceECGDataSegment CreateECGDataSegment(waveFormListWaveForm wf)
		{
			return null;
		}

		protected override void LoadCaseInformation()
		{
			deviceData device_data = Read<deviceData>(ErXmlDeviceCaseCandidate.mIndexFileName);
			if (device_data == null)
			{
				throw new UncongenialException("ErXml", "no index file in " + Filename);
			}
			IDeviceInfo device_info = device_data.deviceInfo == null ? null : new ErXmlDeviceInfo(device_data.deviceInfo);
			if (!IsOfDevice(device_info))
			{
				throw new UncongenialException(GetType().Name, device_info);
			}
			mDeviceData = device_data;
			mDeviceInfo = device_info;
			if (device_data.use != null)
			{
				mInternalCaseId = device_data.use.id;
				mEpoch = device_data.use.realStartTime;
				mEpochType = TimestampType.DeviceInternal;
			}
			base.LoadCaseInformation();
		}

		protected override MonitorEventCollection loadEvents()
		{
			MonitorEventCollection events = new MonitorEventCollection();
			eventList list = ReadEventList();
			IEventParser parser = EventParser;
			if (list != null && list.evt != null && parser != null)
			{
				foreach (eventListEvt evt in list.evt)
				{
					try
					{
						IMonitorEvent ev = parser.DecodeEvent(mEpoch, evt);
						if (ev != null)
						{
							events.Add(ev);
						}
					}
					catch (Exception e)
					{
						TraceLog.LogError("{0}: event {1} at {2} ms not decoded: {3}", Filename, evt.type, evt.time, e.Message);
					}
				}
			}
			events.Sort();
			return events;
		}

		protected override TrendingCollection loadTrendings()
		{
			TrendingCollection trendings = new TrendingCollection();
			eventList list = ReadEventList();
			IEventParser parser = EventParser;
			if (list != null && list.vs != null && parser != null)
			{
				foreach (TYPEVitalSign vs in list.vs)
				{
					ITrending trending = parser.DecodeVitalSign(mEpoch, vs);
					if (trending != null)
					{
						trendings.Add(trending);
					}
				}
			}
			return trendings;
		}

		protected override ECGDataSegmentCollection loadECGDataSegments()
		{
			ECGDataSegmentCollection segments = new ECGDataSegmentCollection();
			waveFormList list = mDeviceData.use == null ? null : Read<waveFormList>(mDeviceData.use.waveFormFile);
			if (list != null && list.waveForm != null)
			{
				foreach (waveFormListWaveForm wf in list.waveForm)
				{
					ErXmlDeviceECGDataSegment segment = CreateECGDataSegment(wf);
					if (segment != null)
					{
						segments.Add(segment);
					}
				}
			}
			return segments;
		}

		private eventList ReadEventList()
		{
			return mDeviceData.use == null ? null : Read<eventList>(mDeviceData.use.eventFile);
		}

		/// <summary>
		/// The member read as a T, or null when there is no such member.
		/// </summary>
		private T Read<T>(string member_name) where T : class
		{
			if (member_name == null)
			{
				return null;
			}
			using (Stream s = SubDataStream(member_name))
			{
				return s == null ? null : Deserializer.Deserialize<T>(s);
			}
		}
	}
}
