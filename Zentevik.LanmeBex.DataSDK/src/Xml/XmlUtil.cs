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

		/// <summary>
		/// The elements below elm, at any depth, named one of element_names whose attribute
		/// attr_name is attr_value, in document order.
		/// </summary>
		public static XmlElementCollection SelectDescendentElementsWithAttributeValue(XmlElement elm, string attr_name, string attr_value, string[] element_names)
		{
			XmlElementCollection found = new XmlElementCollection();
			foreach (XmlElement e in elm.GetElementsByTagName("*"))
			{
				if (System.Array.IndexOf(element_names, e.Name) >= 0 && e.GetAttribute(attr_name) == attr_value)
					found.Add(e);
			}

			return found;
		}

		/// <summary>
		/// Follows the child names of path but its last from elm; of the elements reached whose
		/// attribute qualifying_attr_name is qualifying_attr_value, the attributes named by the last
		/// name of path, in document order.
		/// </summary>
		public static XmlAttributeSDKCollection SelectDescendentAttributesWithQualifyingAttributeValue(XmlElement elm, string qualifying_attr_name, string qualifying_attr_value, string[] path)
		{
			string[] element_path = new string[path.Length - 1];
			System.Array.Copy(path, element_path, element_path.Length);

			XmlAttributeSDKCollection found = new XmlAttributeSDKCollection();
			foreach (XmlElement e in elm.SelectElements(element_path))
			{
				XmlAttribute attr = e.GetAttributeNode(path[path.Length - 1]);
				if (attr != null && e.GetAttribute(qualifying_attr_name) == qualifying_attr_value)
					found.Add(attr);
			}

			return found;
		}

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
