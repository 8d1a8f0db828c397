using System.Xml;

namespace Zentevik.LanmeBex.DataSDK.TwelveLead
{
	internal class ECG12 : IECG12
	{
		public ECG12(SchemaVersion schema_version, XmlDocument doc) { throw new NotImplementedYetException(); }
		public bool Filtered { get; }
		public void ApplyFilters(LineFilterType line_filter, LowPassFilterType low_pass, HighPassFilterType high_pass, bool filter50hz) { throw new NotImplementedYetException(); }
		public int NChannels { get; }
		public int NRhythmChannels { get; }
		public int RhythmChannel(int rhythm_index) { throw new NotImplementedYetException(); }
		public int TwelveLeadChannel(int row, int column) { throw new NotImplementedYetException(); }
		public IChannelData ChannelData(int channel_index) { throw new NotImplementedYetException(); }
		public string LeadName(int channel_index) { throw new NotImplementedYetException(); }
		public string Filters { get; }
		public int SamplingRate { get; }
		public int NRows { get; }
		public int NColumns { get; }
		public float LeadGain { get; }
		public float GroupGain { get; }
	}
}
