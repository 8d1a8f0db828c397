using System.Collections.Generic;
using System.Xml;

namespace Zentevik.LanmeBex.DataSDK.Xml
{
	public class XmlAttributeSDKCollection : List<XmlAttribute>
	{
		/// <summary>
		/// Appends all attributes of another collection, in their order.
		/// </summary>
		public void Add(XmlAttributeSDKCollection other)
		{
			AddRange(other);
		}
	}
}
