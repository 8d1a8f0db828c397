namespace Zentevik.LanmeBex.DataSDK.Hic
{
    /// <summary>
    /// Creates the readers, writers and member maps of case archives (ZIP files).
    /// </summary>
    internal static class HicUtility
    {
        public static HicMemberFilenameMap GetMemberFilenameMap()
        {
            return new HicMemberFilenameMap();
        }

        /// <summary>
        /// A writer of a new archive; throws AlreadyExistException when hic_file_name exists.
        /// </summary>
        public static IHicWriter GetWriter(string hic_file_name)
        {
            return new ZipHicWriter(hic_file_name);
        }

        public static IHicReader GetReader(string hic_file_name)
        {
            return new ZipHicReader(hic_file_name);
        }
    }
}
