using System.Xml.Serialization;

namespace Zentevik.LanmeBex.DataSDK.ErXml
{
	/// <summary>
	/// Root of a waveform list file: one waveForm per sample file of the case.
	/// </summary>
	[XmlRoot("waveFormList")]
	public class waveFormList
	{
		[XmlElement("waveForm")]
		public waveFormListWaveForm[] waveForm;
	}
}
