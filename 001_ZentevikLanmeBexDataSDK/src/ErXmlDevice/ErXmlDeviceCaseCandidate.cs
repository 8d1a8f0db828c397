using Zentevik.LanmeBex.DataSDK.Impl;

namespace Zentevik.LanmeBex.DataSDK.ErXmlDevice
{
	public abstract class ErXmlDeviceCaseCandidate : CaseCandidate
	{
		public static readonly string mIndexFileName;
		protected ErXmlDeviceCaseCandidate(string case_id, string path, ICaseLoader case_loader, IDeviceInfo device_info) { throw new NotImplementedYetException(); }
	}
}
