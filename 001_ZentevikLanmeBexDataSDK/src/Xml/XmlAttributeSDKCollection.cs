using System.Collections.Generic;
using System.Xml;

namespace Zentevik.LanmeBex.DataSDK.Xml
{
	public class XmlAttributeSDKCollection : List<XmlAttribute>
	{
		public void Add(XmlAttributeSDKCollection other) { throw new NotImplementedYetException(); }
	}
}
