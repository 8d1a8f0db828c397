/*
 * Contracts for reading and writing a named container of file members. IHicReader finds members by
 * index or by name, with IndexOf linking the two, and returns their sizes, raw bytes, streams or
 * extracted files. IHicWriter builds a container from a HicMemberFilenameMap or adds one member at
 * a time through a returned Stream, and is IDisposable.
 */
using System;

using System.IO;

namespace Zentevik.LanmeBex.DataSDK.Hic
{
    interface IHicReader 
    {

        string HicName { get; }

        string this[int index] { get; }
        int IndexOf(string name);

        string[] MemberNames { get; }

        int Count { get; }

        int GetFileSize(int index);
        int GetFileSize(string name);

        int ExtractAll(string target_directory);
        bool Extract(int index, string target_file, string target_directory);
        bool Extract(string member_name, string target_name, string target_directory);
        int GetData(int index, ref byte[] buf);
        int GetData(int index, int file_offset, int length, ref byte[] buf);
        System.IO.Stream GetStream(int index);
        string[] GetMembersOfExtension(String ext);

    }



    // interfaces for modification

    interface IHicWriter : IDisposable
    {
        String Name { get; } // document type name

        void Create(HicMemberFilenameMap members);
        void Add(HicMemberFilenameMap members);

        Stream Add(String member_name);
    }
}
