using System.IO;

using Zentevik.LanmeBex.DataSDK.Common;

namespace Zentevik.LanmeBex.DataSDK.Obex
{
    /// <summary>
    /// One OBEX header: its id and its value bytes. The top two bits of the id give the encoding:
    /// 0x00 Unicode text and 0x40 byte sequence carry a 2-byte big-endian length that counts the
    /// id and the length bytes too; 0x80 is a 1-byte and 0xC0 a 4-byte quantity with no length.
    /// </summary>
    internal class Header
    {
        private const byte EncodingMask = 0xC0;
        private const byte OneByteQuantity = 0x80;
        private const byte FourByteQuantity = 0xC0;

        private byte mHeaderId;
        private byte[] mData;

        public Header(byte header_id, byte[] data)
        {
            mHeaderId = header_id;
            mData = data;
        }

        public byte HeaderId
        {
            get
            {
                return mHeaderId;
            }
        }

        /// <summary>
        /// The value as it is on the wire, without the id and length bytes.
        /// </summary>
        public byte[] Data
        {
            get
            {
                return mData;
            }
        }

        public void Serialize(Stream s)
        {
            s.WriteByte(mHeaderId);
            if ((mHeaderId & EncodingMask) < OneByteQuantity)
            {
                if (3 + mData.Length > 0xFFFF)
                {
                    throw new ObexSerializationException("header value too long");
                }
                s.Write(BigEndian.GetBytes((ushort)(3 + mData.Length)), 0, 2);
            }
            s.Write(mData, 0, mData.Length);
        }

        /// <summary>
        /// Reads the header at offset, which must end at or before end, and moves offset past it.
        /// An End-of-Body header comes back as an EndOfBodyHeader.
        /// </summary>
        public static Header Deserialize(byte[] buf, ref int offset, int end)
        {
            byte id = buf[offset];
            int size;
            int prefix = 3;
            switch (id & EncodingMask)
            {
                case OneByteQuantity:
                    prefix = 1;
                    size = 2;
                    break;

                case FourByteQuantity:
                    prefix = 1;
                    size = 5;
                    break;

                default:
                    if (offset + 3 > end)
                    {
                        throw new ObexSerializationException("header length falls outside of packet");
                    }
                    int pos = offset + 1;
                    size = BigEndian.ToUInt16(buf, ref pos);
                    if (size < 3)
                    {
                        throw new ObexSerializationException(string.Format("header 0x{0:X2} length {1} too small", id, size));
                    }
                    break;
            }

            if (offset + size > end)
            {
                throw new ObexSerializationException(string.Format("header 0x{0:X2} falls outside of packet", id));
            }

            byte[] data = new byte[size - prefix];
            System.Array.Copy(buf, offset + prefix, data, 0, data.Length);
            offset += size;

            if (id == (byte)HeaderType.EndOfBody)
            {
                return new EndOfBodyHeader(data);
            }
            return new Header(id, data);
        }
    }
}
