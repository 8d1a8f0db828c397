using Zentevik.LanmeBex.DataSDK.ErXmlDevice;
using Zentevik.LanmeBex.DataSDK.Impl;

namespace Zentevik.LanmeBex.DataSDK.MRx
{
	internal class MRxIncidentCase : ErXmlDeviceIncidentCase
	{
		public MRxIncidentCase(string hic_file) : base(hic_file) { throw new NotImplementedYetException(); }
		public override IncidentCase IntelligentClone() { throw new NotImplementedYetException(); }
	}
}
