using Zentevik.LanmeBex.DataSDK.Impl;

namespace Zentevik.LanmeBex.DataSDK.ErXmlDevice
{
	public abstract class ErXmlDeviceIncidentCase : IncidentCaseHicBased
	{
		protected ErXmlDeviceIncidentCase(string hic_file_name) : base(hic_file_name) { throw new NotImplementedYetException(); }
		protected ErXmlDeviceIncidentCase(ErXmlDeviceIncidentCase another) : base(another) { throw new NotImplementedYetException(); }
		protected virtual bool IsOfDevice(IDeviceInfo device_info) { throw new NotImplementedYetException(); }
		protected virtual IEventParser EventParser { get; }
	}
}
