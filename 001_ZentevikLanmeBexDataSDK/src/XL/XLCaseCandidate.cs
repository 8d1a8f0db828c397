using Zentevik.LanmeBex.DataSDK.Impl;

namespace Zentevik.LanmeBex.DataSDK.XL
{
	internal class XLCaseCandidate : CaseCandidate
	{
		internal XLCaseCandidate(string case_id, string path, string file, ICaseLoader case_loader, IDeviceInfo device_info) { throw new NotImplementedYetException(); }
		internal static XLCaseCandidate CreateInstance(string path, string file_name, ICaseLoader case_loader) { throw new NotImplementedYetException(); }
	}
}
