using System.IO;

namespace Zentevik.LanmeBex.DataSDK.ErXml
{
	/// <summary>
	/// The files of an ErXml export, created in one folder.
	/// </summary>
	internal class ErXmlFolder : IErXmlFileSet
	{
		private string mFolder;

		public ErXmlFolder(string folder)
		{
			mFolder = folder;
		}

		public Stream CreateFile(string file_name)
		{
			return File.Create(Path.Combine(mFolder, file_name));
		}
	}
}
