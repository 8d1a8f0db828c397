using System.IO;

namespace Zentevik.LanmeBex.DataSDK.SCPLite
{
	internal class SCPLiteIndex
	{
		public SCPLiteIndex() { throw new NotImplementedYetException(); }
		public void SetFilename(ushort record_type, string file_name) { throw new NotImplementedYetException(); }
		public string IncidentInformationFilename { get; }
		public string ECGRhythmDataFilename { get; }
		public string IncidentSummaryFilename { get; }
		public void Serialize(Stream s) { throw new NotImplementedYetException(); }
	}
}
