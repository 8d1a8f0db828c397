using System.IO;

namespace Zentevik.LanmeBex.DataSDK.HS1
{
	internal class PatientEventsFile : FileHeader
	{
		public PatientEventsFile(Stream s) : base(s) { throw new NotImplementedYetException(); }
		public DeviceInfoRecord DeviceInfoRec { get; }
		public uint PatientUseSequenceCount { get; }
	}
}
