using System.Xml;
using Zentevik.LanmeBex.DataSDK.Resources;

namespace Zentevik.LanmeBex.DataSDK.TwelveLead
{
	internal class ReportInfo12 : IReportInfo12
	{
		public ReportInfo12(XmlDocument doc, ECG12 ecg) { throw new NotImplementedYetException(); }
		public static void ParseReportBandwidth(XmlDocument doc, out LineFilterType line_filter, out LowPassFilterType low_pass, out HighPassFilterType high_pass, out bool filter50hz) { throw new NotImplementedYetException(); }
		public RM12 RM { set { throw new NotImplementedYetException(); } }
		public int NRows { get; }
		public int NColumns { get; }
		public int NRhythms { get; }
		public int Speed { get; }
		public string SpeedAndUnit { get; }
		public string LeadGainAndUnit { get; }
		public string LeadGainWithLabelAndUnit { get; }
		public string GroupGainAndUnit { get; }
		public string GroupGainWithLabelAndUnit { get; }
		public bool TimeSequential { get; }
	}
}
