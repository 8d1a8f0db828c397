using System.IO;

namespace Zentevik.LanmeBex.DataSDK.Common
{
	/// <summary>
	/// Stream and file name helpers.
	/// </summary>
	public static class IoUtil
	{
		/// <summary>
		/// Reads until buf is full or the stream ends; returns the number of bytes read.
		/// </summary>
		public static int Read(Stream s, byte[] buf)
		{
			int total = 0;
			int n;
			while (total < buf.Length && (n = s.Read(buf, total, buf.Length - total)) > 0)
			{
				total += n;
			}
			return total;
		}

		/// <summary>
		/// Copies the rest of src to dest.
		/// </summary>
		public static void Copy(Stream src, Stream dest)
		{
			src.CopyTo(dest);
		}

		/// <summary>
		/// path with its extension replaced by new_ext (".ext").
		/// </summary>
		public static string ReplaceFileExtension(string path, string new_ext)
		{
			return Path.ChangeExtension(path, new_ext);
		}

		/// <summary>
		/// Skips offset bytes forward, reading them when the stream cannot seek.
		/// </summary>
		public static void Seek(Stream s, int offset)
		{
			if (s.CanSeek)
			{
				s.Seek(offset, SeekOrigin.Current);
				return;
			}
			byte[] skipped = new byte[offset];
			if (Read(s, skipped) != offset)
			{
				throw new EndOfStreamException();
			}
		}
	}
}
