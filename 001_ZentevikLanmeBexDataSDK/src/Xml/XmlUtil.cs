using System.Xml;
using Zentevik.LanmeBex.DataSDK.Impl;

namespace Zentevik.LanmeBex.DataSDK.Xml
{
	internal static class XmlUtil
	{
		public static string GetXMLInnerText(XmlElement elm, params string[] path) { throw new NotImplementedYetException(); }
		public static XmlElementCollection SelectDescendentElementsWithAttributeValue(XmlElement elm, string attr_name, string attr_value, string[] element_names) { throw new NotImplementedYetException(); }
		public static XmlAttributeSDKCollection SelectDescendentAttributesWithQualifyingAttributeValue(XmlElement elm, string qualifying_attr_name, string qualifying_attr_value, string[] path) { throw new NotImplementedYetException(); }
		public static XmlElement FindChildElement(this XmlElement elm, string name) { throw new NotImplementedYetException(); }
		public static XmlElementCollection SelectElements(this XmlElement elm, params string[] path) { throw new NotImplementedYetException(); }
	}
}
