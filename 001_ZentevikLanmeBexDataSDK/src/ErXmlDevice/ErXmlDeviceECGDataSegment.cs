using Zentevik.LanmeBex.DataSDK.Impl;
using Zentevik.LanmeBex.DataSDK.ErXml;

namespace Zentevik.LanmeBex.DataSDK.ErXmlDevice
{
	public abstract class ErXmlDeviceECGDataSegment : ECGDataSegment
	{
		protected ErXmlDeviceECGDataSegment(IncidentCase incident_case, waveFormListWaveForm wf) : base(incident_case) { throw new NotImplementedYetException(); }
		protected ErXmlDeviceECGDataSegment(ErXmlDeviceECGDataSegment another) : base(another) { throw new NotImplementedYetException(); }
		protected string mLeadName;
		protected virtual void MapECGLead() { throw new NotImplementedYetException(); }
	}
}
