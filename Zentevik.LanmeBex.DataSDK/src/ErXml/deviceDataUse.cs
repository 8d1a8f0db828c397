using System;
using System.Xml.Serialization;

namespace Zentevik.LanmeBex.DataSDK.ErXml
{
	/// <summary>
	/// deviceData/use: the case id and its start time as child elements; the eventFile and
	/// waveFormFile attributes name the case's eventList and waveFormList files, relative to the
	/// index, with '/' between folders.
	/// </summary>
	public class deviceDataUse
	{
		public string id;
		public DateTime realStartTime;
		public string referenceID;
		public string institutionName;
		[XmlAttribute]
		public string eventFile;
		[XmlAttribute]
		public string waveFormFile;
	}
}
