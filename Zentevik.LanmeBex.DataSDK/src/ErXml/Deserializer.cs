using System.IO;
using System.Xml.Serialization;

namespace Zentevik.LanmeBex.DataSDK.ErXml
{
	/// <summary>
	/// Reads the ErXml files into their classes.
	/// </summary>
	public static class Deserializer
	{
		public static T Deserialize<T>(Stream s)
		{
			return (T)new XmlSerializer(typeof(T)).Deserialize(s);
		}
	}
}
