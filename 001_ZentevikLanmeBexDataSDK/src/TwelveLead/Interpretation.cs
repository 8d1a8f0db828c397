using System.Xml;

namespace Zentevik.LanmeBex.DataSDK.TwelveLead
{
	internal class Interpretation : IInterpretation
	{
		public Interpretation(XmlNode statement_node) { throw new NotImplementedYetException(); }
		public string Code { get; }
		public string LeftStatement { get; }
		public string RightStatement { get; }
	}
}
