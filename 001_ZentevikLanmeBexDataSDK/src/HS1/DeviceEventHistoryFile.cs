using System.IO;

namespace Zentevik.LanmeBex.DataSDK.HS1
{
	internal class DeviceEventHistoryFile
	{
		public DeviceEventHistoryFile(Stream s) { throw new NotImplementedYetException(); }
		public CaseCandidateCollection DivideUsage(ECZDataFile ecz) { throw new NotImplementedYetException(); }
	}
}
