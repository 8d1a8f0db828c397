/*
 * Loads an incident case file through the shared device-XML loader. It accepts only files whose
 * device name SoloDeviceInfo recognises, and decodes their events with SoloEventParser.
 */
using Zentevik.LanmeBex.DataSDK.ErXml;
using Zentevik.LanmeBex.DataSDK.Impl;
using Zentevik.LanmeBex.DataSDK.ErXmlDevice;


namespace Zentevik.LanmeBex.DataSDK.Solo
{
	internal class SoloIncidentCase : ErXmlDeviceIncidentCase
	{
		public SoloIncidentCase(string hic_file_name) : base(hic_file_name)
		{
		}

		private SoloIncidentCase(SoloIncidentCase another) : base(another)
		{
		}

		override protected bool IsOfDevice(IDeviceInfo device_info)
		{
			return device_info != null && SoloDeviceInfo.IsOfDevice(device_info.DeviceName);
		}

		override protected IEventParser EventParser
		{
			// Each read builds a new parser.
			get { return new SoloEventParser(); }
		}

		public override IncidentCase IntelligentClone()
		{
			return new SoloIncidentCase(this);
		}
	}
}
