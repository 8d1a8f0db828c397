using System.Collections.Generic;

namespace Zentevik.LanmeBex.DataSDK.Hic
{
    /// <summary>
    /// The files to pack into a case archive: each file's full path and the member name it is
    /// stored under, in the order added.
    /// </summary>
    public class HicMemberFilenameMap
    {
        private readonly List<KeyValuePair<string, string>> mMembers = new List<KeyValuePair<string, string>>();

        internal HicMemberFilenameMap()
        {
        }

        public void Add(string full_path, string member_name)
        {
            mMembers.Add(new KeyValuePair<string, string>(full_path, member_name));
        }

        /// <summary>
        /// Pairs of full path (Key) and member name (Value).
        /// </summary>
        internal IEnumerable<KeyValuePair<string, string>> Members
        {
            get { return mMembers; }
        }
    }
}
