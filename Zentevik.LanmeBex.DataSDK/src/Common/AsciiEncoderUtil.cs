using System.Text;

namespace Zentevik.LanmeBex.DataSDK.Common
{
	/// <summary>
	/// ASCII text of fixed-size, NUL-padded byte fields.
	/// </summary>
	public static class AsciiEncoderUtil
	{
		/// <summary>
		/// The text of data[offset..offset+length) up to its first NUL, with white space trimmed.
		/// </summary>
		public static string GetStringNoNullCharTrimmed(byte[] data, int offset, int length)
		{
			int end = offset;
			while (end < offset + length && data[end] != 0)
			{
				end++;
			}
			return Encoding.ASCII.GetString(data, offset, end - offset).Trim();
		}

		/// <summary>
		/// The text of data up to its first NUL.
		/// </summary>
		public static string GetStringNoNullChar(byte[] data)
		{
			int end = System.Array.IndexOf(data, (byte)0);
			return Encoding.ASCII.GetString(data, 0, end < 0 ? data.Length : end);
		}
	}
}
