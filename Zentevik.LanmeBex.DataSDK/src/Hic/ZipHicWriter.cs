/*
 * Creates a new ZIP case archive and writes members into it. Add(HicMemberFilenameMap) copies each
 * mapped file from its full path into an entry named by its member name, in the map's order;
 * Add(string) hands back an empty entry stream for the caller to fill. The archive keeps its file
 * stream open until Dispose, which finishes the ZIP, so the archive is incomplete until Dispose
 * runs.
 */
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace Zentevik.LanmeBex.DataSDK.Hic
{
    /// <summary>
    /// Writes a new case archive: a ZIP file holding each member under its name.
    /// </summary>
    internal class ZipHicWriter : IHicWriter
    {
        private readonly string mFileName;
        private readonly ZipArchive mArchive;

        public ZipHicWriter(string hic_file_name)
        {
            if (File.Exists(hic_file_name))
            {
                throw new AlreadyExistException("archive {0} already exists", hic_file_name);
            }
            mFileName = hic_file_name;
            mArchive = new ZipArchive(new FileStream(hic_file_name, FileMode.CreateNew, FileAccess.Write), ZipArchiveMode.Create);
        }

        public string Name
        {
            get { return Path.GetFileName(mFileName); }
        }

        public void Create(HicMemberFilenameMap members)
        {
            Add(members);
        }

        public void Add(HicMemberFilenameMap members)
        {
            foreach (KeyValuePair<string, string> member in members.Members)
            {
                // In Create mode only one entry stream may be open at a time, so each is disposed
                // before the next member's entry is created.
                using (Stream dest = Add(member.Value))
                using (FileStream src = new FileStream(member.Key, FileMode.Open, FileAccess.Read))
                {
                    src.CopyTo(dest);
                }
            }
        }

        public Stream Add(string member_name)
        {
            return mArchive.CreateEntry(member_name).Open();
        }

        public void Dispose()
        {
            mArchive.Dispose();
        }
    }
}
