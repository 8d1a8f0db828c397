using System.Xml;
using Zentevik.LanmeBex.DataSDK.Impl;

namespace Zentevik.LanmeBex.DataSDK.Xml
{
	/// <summary>
	/// Helpers that walk child elements by name.
	/// </summary>
	internal static class XmlUtil
	{
		/// <summary>
		/// Inner text of the element reached by following the child names in path; null when one
		/// of them is missing.
		/// </summary>
		public static string GetXMLInnerText(XmlElement elm, params string[] path)
		{
			for (int i = 0; i < path.Length && elm != null; ++i)
				elm = elm.FindChildElement(path[i]);

			return (elm == null) ? null : elm.InnerText;
		}

		public static XmlElementCollection SelectDescendentElementsWithAttributeValue(XmlElement elm, string attr_name, string attr_value, string[] element_names) { throw new NotImplementedYetException(); }
		public static XmlAttributeSDKCollection SelectDescendentAttributesWithQualifyingAttributeValue(XmlElement elm, string qualifying_attr_name, string qualifying_attr_value, string[] path) { throw new NotImplementedYetException(); }

		/// <summary>
		/// The first child element of that name, or null.
		/// </summary>
		public static XmlElement FindChildElement(this XmlElement elm, string name)
		{
			foreach (XmlNode node in elm.ChildNodes)
			{
				if (node.NodeType == XmlNodeType.Element && node.Name == name)
					return (XmlElement)node;
			}

			return null;
		}

		/// <summary>
		/// Every element reached by following the child names in path, in document order; empty
		/// when none is.
		/// </summary>
		public static XmlElementCollection SelectElements(this XmlElement elm, params string[] path)
		{
			XmlElementCollection level = new XmlElementCollection();
			level.Add(elm);

			foreach (string name in path)
			{
				XmlElementCollection next = new XmlElementCollection();
				foreach (XmlElement parent in level)
				{
					foreach (XmlNode node in parent.ChildNodes)
					{
						if (node.NodeType == XmlNodeType.Element && node.Name == name)
							next.Add((XmlElement)node);
					}
				}
				level = next;
			}

			return level;
		}
	}
}
