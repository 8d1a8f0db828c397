using System.Collections.Generic;
using System.IO;
using Zentevik.LanmeBex.DataSDK.Common;

namespace Zentevik.LanmeBex.DataSDK.SCPLite
{
	/// <summary>
	/// The index of an SCPLite recording ("index.s00" in a stored case, the .s00 file beside the
	/// recording): the file name of each record type. The file is a section header followed by one
	/// tag field per file, whose data are the big-endian record type and the file name.
	/// </summary>
	internal class SCPLiteIndex
	{
		public const string MemberName = "index.s00";

		private const byte FileTag = 1;
		private const ushort IncidentInformationType = 1;
		private const ushort ECGRhythmDataType = 806;
		private const ushort IncidentSummaryType = 823;

		private SortedDictionary<ushort, string> mFilenames = new SortedDictionary<ushort, string>();

		public SCPLiteIndex()
		{
		}

		/// <summary>
		/// Reads an index; throws when its fields cannot be decoded.
		/// </summary>
		public SCPLiteIndex(Stream s)
		{
			SCPLiteTagFile tag_file = new SCPLiteTagFile(null);
			tag_file.AddDecoder(FileTag, DecodeFileField);
			if (!tag_file.Decode(s))
			{
				throw new LanmeBexException("SCPLite index cannot be decoded");
			}
		}

		private void DecodeFileField(byte tag, ushort len, byte[] data)
		{
			int offset = 0;
			ushort record_type = BigEndian.ToUInt16(data, ref offset);
			SetFilename(record_type, AsciiEncoderUtil.GetStringNoNullCharTrimmed(data, offset, len - offset));
		}

		public void SetFilename(ushort record_type, string file_name)
		{
			mFilenames[record_type] = file_name;
		}

		/// <summary>
		/// The file names by record type.
		/// </summary>
		public IDictionary<ushort, string> Filenames
		{
			get { return mFilenames; }
		}

		public string IncidentInformationFilename
		{
			get { return GetFilename(IncidentInformationType); }
		}

		public string ECGRhythmDataFilename
		{
			get { return GetFilename(ECGRhythmDataType); }
		}

		public string IncidentSummaryFilename
		{
			get { return GetFilename(IncidentSummaryType); }
		}

		private string GetFilename(ushort record_type)
		{
			string name;
			return mFilenames.TryGetValue(record_type, out name) ? name : null;
		}

		/// <summary>
		/// Writes the index; its section header is left zero, as readers only skip it.
		/// </summary>
		public void Serialize(Stream s)
		{
			s.Write(new byte[SCPLiteSectionHeader.Size], 0, SCPLiteSectionHeader.Size);
			foreach (KeyValuePair<ushort, string> f in mFilenames)
			{
				byte[] name = System.Text.Encoding.ASCII.GetBytes(f.Value);
				s.WriteByte(FileTag);
				s.Write(BigEndian.GetBytes((ushort)(name.Length + 2)), 0, 2);
				s.Write(BigEndian.GetBytes(f.Key), 0, 2);
				s.Write(name, 0, name.Length);
			}
		}
	}
}
