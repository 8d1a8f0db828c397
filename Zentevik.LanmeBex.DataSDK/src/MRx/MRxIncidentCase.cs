using Zentevik.LanmeBex.DataSDK.ErXml;
using Zentevik.LanmeBex.DataSDK.ErXmlDevice;
using Zentevik.LanmeBex.DataSDK.Impl;

namespace Zentevik.LanmeBex.DataSDK.MRx
{
	/// <summary>
	/// A stored MRx case: its events (with the 12-lead files acquired and deleted), vital sign
	/// trends and ECG waveforms.
	/// </summary>
	internal class MRxIncidentCase : ErXmlDeviceIncidentCase
	{
		public MRxIncidentCase(string hic_file) : base(hic_file)
		{
		}

		private MRxIncidentCase(MRxIncidentCase another) : base(another)
		{
		}

		protected override bool IsOfDevice(IDeviceInfo device_info)
		{
			return device_info != null && MRxDeviceInfo.IsOfDevice(device_info.DeviceName);
		}

		protected override IEventParser EventParser
		{
			get { return new MRxEventParser(); }
		}

		protected override ErXmlDeviceECGDataSegment CreateECGDataSegment(waveFormListWaveForm wf)
		{
			return new MRxECGDataSegment(this, wf);
		}

		public override IncidentCase IntelligentClone()
		{
			return new MRxIncidentCase(this);
		}
	}
}
