using System.Xml.Serialization;

namespace Zentevik.LanmeBex.DataSDK.ErXml
{
	/// <summary>
	/// waveFormList/waveForm: a file of samples of one lead, signed integers of bitsPerSample bits
	/// in the byte order bigEndian gives, starting at startTime ms into the case. A sample times
	/// lsbUnit is its value in unit.
	/// </summary>
	public class waveFormListWaveForm
	{
		[XmlAttribute]
		public string file;
		[XmlAttribute]
		public string lead;
		[XmlAttribute]
		public int channel;
		[XmlAttribute]
		public int startTime;
		[XmlAttribute]
		public int sampleRate;
		[XmlAttribute]
		public int samples;
		[XmlAttribute]
		public int bitsPerSample;
		[XmlAttribute]
		public bool bigEndian;
		[XmlAttribute]
		public decimal lsbUnit;
		[XmlAttribute]
		public MeasurementUnit unit;
		[XmlAttribute]
		public decimal scaleMax;
		[XmlAttribute]
		public decimal scaleMin;
	}
}
