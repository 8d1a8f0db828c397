using System;
using System.IO;
using System.IO.Compression;

namespace Zentevik.LanmeBex.DataSDK.Hic
{
    /// <summary>
    /// Reads a case archive (ZIP file). The member list is read once; each member is read into
    /// memory when asked for, so no file stays open between calls.
    /// </summary>
    internal class ZipHicReader : IHicReader
    {
        private readonly string mFileName;
        private readonly string[] mMembers;
        private readonly int[] mSizes;

        public ZipHicReader(string hic_file_name)
        {
            mFileName = hic_file_name;
            using (ZipArchive zip = Open())
            {
                mMembers = new string[zip.Entries.Count];
                mSizes = new int[zip.Entries.Count];
                for (int i = 0; i < mMembers.Length; i++)
                {
                    mMembers[i] = zip.Entries[i].FullName;
                    mSizes[i] = (int)zip.Entries[i].Length;
                }
            }
        }

        private ZipArchive Open()
        {
            return new ZipArchive(new FileStream(mFileName, FileMode.Open, FileAccess.Read, FileShare.Read), ZipArchiveMode.Read);
        }

        public string HicName
        {
            get { return mFileName; }
        }

        public string this[int index]
        {
            get { return mMembers[index]; }
        }

        /// <summary>
        /// Index of the member named name (ignoring case), or -1.
        /// </summary>
        public int IndexOf(string name)
        {
            return Array.FindIndex(mMembers, m => string.Equals(m, name, StringComparison.OrdinalIgnoreCase));
        }

        public string[] MemberNames
        {
            get { return (string[])mMembers.Clone(); }
        }

        public int Count
        {
            get { return mMembers.Length; }
        }

        public int GetFileSize(int index)
        {
            return mSizes[index];
        }

        /// <summary>
        /// Size of the member, or -1 when there is none of that name.
        /// </summary>
        public int GetFileSize(string name)
        {
            int index = IndexOf(name);
            return index < 0 ? -1 : mSizes[index];
        }

        public int ExtractAll(string target_directory)
        {
            for (int i = 0; i < mMembers.Length; i++)
            {
                Extract(i, mMembers[i], target_directory);
            }
            return mMembers.Length;
        }

        public bool Extract(int index, string target_file, string target_directory)
        {
            using (Stream s = GetStream(index))
            {
                if (s == null)
                {
                    return false;
                }
                using (FileStream f = new FileStream(Path.Combine(target_directory, target_file), FileMode.Create, FileAccess.Write))
                {
                    s.CopyTo(f);
                }
            }
            return true;
        }

        public bool Extract(string member_name, string target_name, string target_directory)
        {
            return Extract(IndexOf(member_name), target_name, target_directory);
        }

        public int GetData(int index, ref byte[] buf)
        {
            return GetData(index, 0, mSizes[index], ref buf);
        }

        public int GetData(int index, int file_offset, int length, ref byte[] buf)
        {
            using (Stream s = GetStream(index))
            {
                if (buf == null || buf.Length < length)
                {
                    buf = new byte[length];
                }
                s.Position = file_offset;
                return s.Read(buf, 0, length);
            }
        }

        /// <summary>
        /// The member's contents as a seekable stream, or null when index names no member.
        /// </summary>
        public Stream GetStream(int index)
        {
            if (index < 0 || index >= mMembers.Length)
            {
                return null;
            }
            MemoryStream ms = new MemoryStream(mSizes[index]);
            using (ZipArchive zip = Open())
            using (Stream s = zip.Entries[index].Open())
            {
                s.CopyTo(ms);
            }
            ms.Position = 0;
            return ms;
        }

        /// <summary>
        /// The members whose extension is ext (".d23", ignoring case), or null when there is none.
        /// </summary>
        public string[] GetMembersOfExtension(string ext)
        {
            string[] found = Array.FindAll(mMembers, m => string.Equals(Path.GetExtension(m), ext, StringComparison.OrdinalIgnoreCase));
            return found.Length == 0 ? null : found;
        }
    }
}
