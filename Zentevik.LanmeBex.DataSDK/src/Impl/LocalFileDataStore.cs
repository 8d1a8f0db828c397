using System.IO;

namespace Zentevik.LanmeBex.DataSDK.Impl
{
	/// <summary>
	/// A case store in a folder: each imported case is the archive case_id + FILE_EXT in it.
	/// </summary>
	public class LocalFileDataStore : IDataStore
	{
		public const string FILE_EXT = ".hic";

		private readonly string mPath;

		/// <summary>
		/// The store in folder path, which is created when missing.
		/// </summary>
		public LocalFileDataStore(string path)
		{
			Directory.CreateDirectory(path);
			mPath = path;
		}

		public string Path
		{
			get { return mPath; }
		}

		public override string ToString()
		{
			return mPath;
		}
	}
}
