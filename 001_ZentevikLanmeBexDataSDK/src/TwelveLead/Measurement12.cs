using System.Xml;
using Zentevik.LanmeBex.DataSDK.Resources;

namespace Zentevik.LanmeBex.DataSDK.TwelveLead
{
	internal class Measurement12 : IMeasurement12
	{
		public Measurement12(SchemaVersion schema_version, XmlDocument doc) { throw new NotImplementedYetException(); }
		public RM12 RM { set { throw new NotImplementedYetException(); } }
		public string Version { get; }
		public string HR { get; }
		public string PR { get; }
		public string QrsDur { get; }
		public string Qt { get; }
		public string Qtc { get; }
		public string Paxis { get; }
		public string Qaxis { get; }
		public string Taxis { get; }
	}
}
