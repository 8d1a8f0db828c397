using System;
using System.IO;
using System.Text;

using Zentevik.LanmeBex.DataSDK.Common;

namespace Zentevik.LanmeBex.DataSDK.HS1
{
    /// <summary>
    /// Fixed-width ASCII fields and big-endian enum fields of the HS1 file and record layouts.
    /// </summary>
    internal static class SerializationUtil
    {
        /// <summary>
        /// Reads a field of exactly length bytes; the text ends at the first NUL, so a 7-byte field
        /// holding "Z11036" and a terminator gives the 6 characters.
        /// </summary>
        public static string DeserializeAsciiString(byte[] buf, ref int offset, int length)
        {
            int end = Array.IndexOf(buf, (byte)0, offset, length);
            string s = Encoding.ASCII.GetString(buf, offset, (end < 0 ? offset + length : end) - offset);
            offset += length;
            return s;
        }

        /// <summary>
        /// Reads a big-endian value as wide as the enum's underlying type and boxes it as that enum.
        /// </summary>
        public static object DeserializeEnum(Type enum_type, byte[] buf, ref int offset)
        {
            Type t = Enum.GetUnderlyingType(enum_type);
            object value;
            if (t == typeof(short))
            {
                value = BigEndian.ToInt16(buf, ref offset);
            }
            else if (t == typeof(ushort))
            {
                value = BigEndian.ToUInt16(buf, ref offset);
            }
            else if (t == typeof(int))
            {
                value = BigEndian.ToInt32(buf, ref offset);
            }
            else if (t == typeof(uint))
            {
                value = BigEndian.ToUInt32(buf, ref offset);
            }
            else
            {
                value = buf[offset++];
            }
            return Enum.ToObject(enum_type, value);
        }

        /// <summary>
        /// Writes exactly length bytes: the ASCII text cut to length, padded with NULs; null writes
        /// NULs only.
        /// </summary>
        public static void Serialize(Stream s, string value, int length)
        {
            byte[] field = new byte[length];
            if (value != null)
            {
                Encoding.ASCII.GetBytes(value, 0, Math.Min(value.Length, length), field, 0);
            }
            s.Write(field, 0, length);
        }
    }
}
