using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using ICSharpCode.SharpZipLib.Tar;
using Zentevik.LanmeBex.DataSDK.ErXmlDevice;

namespace Zentevik.LanmeBex.DataSDK.MRx
{
	/// <summary>
	/// An MRx .tsv file: a routing header, then a tar.gz archive of the recording's ErXml files.
	/// The header runs up to the first gzip signature (1F 8B 08).
	/// </summary>
	internal class TsvFile : IDisposable
	{
		private readonly FileStream mFile;
		private readonly long mArchiveOffset;
		private readonly byte[] mHeader;

		/// <summary>
		/// Throws InvalidDataException when the file holds no gzip data.
		/// </summary>
		public TsvFile(string path)
		{
			mFile = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
			MemoryStream header = new MemoryStream();
			int b;
			while ((b = mFile.ReadByte()) >= 0)
			{
				header.WriteByte((byte)b);
				byte[] h = header.GetBuffer();
				long n = header.Length;
				if (n >= 3 && h[n - 3] == 0x1f && h[n - 2] == 0x8b && h[n - 1] == 0x08)
				{
					mArchiveOffset = n - 3;
					header.SetLength(mArchiveOffset);
					mHeader = header.ToArray();
					return;
				}
			}
			mFile.Dispose();
			throw new InvalidDataException(path + " holds no tar.gz archive");
		}

		public byte[] RoutingHeaderData
		{
			get { return mHeader; }
		}

		/// <summary>
		/// The archive's index file, or null when it has none.
		/// </summary>
		public Stream GetIndexFileStream()
		{
			MemoryStream index = null;
			ForEachFile((name, tar) =>
				{
					if (!string.Equals(name, ErXmlDeviceCaseCandidate.mIndexFileName, StringComparison.OrdinalIgnoreCase))
					{
						return true;
					}
					index = new MemoryStream();
					tar.CopyEntryContents(index);
					index.Position = 0;
					return false;
				});
			return index;
		}

		/// <summary>
		/// Writes every file of the archive into folder under its name in the archive.
		/// </summary>
		public void ExtractAll(string folder)
		{
			ForEachFile((name, tar) =>
				{
					string path = Path.Combine(folder, name.Replace('/', Path.DirectorySeparatorChar));
					Directory.CreateDirectory(Path.GetDirectoryName(path));
					using (FileStream f = new FileStream(path, FileMode.Create, FileAccess.Write))
					{
						tar.CopyEntryContents(f);
					}
					return true;
				});
		}

		/// <summary>
		/// Calls action with each file's name (without a leading "./") and the tar positioned on it,
		/// until it returns false.
		/// </summary>
		private void ForEachFile(Func<string, TarInputStream, bool> action)
		{
			mFile.Position = mArchiveOffset;
			using (TarInputStream tar = new TarInputStream(new GZipStream(mFile, CompressionMode.Decompress, true), Encoding.UTF8))
			{
				TarEntry entry;
				while ((entry = tar.GetNextEntry()) != null)
				{
					if (!entry.IsDirectory)
					{
						string name = entry.Name;
						if (!action(name.StartsWith("./") ? name.Substring(2) : name, tar))
						{
							return;
						}
					}
				}
			}
		}

		public void Dispose()
		{
			mFile.Dispose();
		}
	}
}
