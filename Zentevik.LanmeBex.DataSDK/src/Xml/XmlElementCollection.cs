/*
 * List of XmlElement that the XmlUtil element selections return.
 */
using System.Collections.Generic;
using System.Xml;

namespace Zentevik.LanmeBex.DataSDK.Xml
{
	public class XmlElementCollection : List<XmlElement>
	{
	}
}
