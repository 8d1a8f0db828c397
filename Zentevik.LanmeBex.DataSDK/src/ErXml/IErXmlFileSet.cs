/*
 * Creates each named file of an export and returns a stream to write it.
 */
using System.IO;

namespace Zentevik.LanmeBex.DataSDK.ErXml
{
	public interface IErXmlFileSet
	{
		Stream CreateFile(string file_name);
	}
}
