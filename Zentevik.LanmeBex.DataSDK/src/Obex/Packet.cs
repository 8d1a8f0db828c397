using System.IO;

using Zentevik.LanmeBex.DataSDK.Common;
using Zentevik.LanmeBex.DataSDK.Net;

namespace Zentevik.LanmeBex.DataSDK.Obex
{
    /// <summary>
    /// An OBEX packet: the op code or response code, a 2-byte big-endian length of the whole
    /// packet, the fields of its operation (Connect and SetPath only), then its headers.
    /// </summary>
    internal abstract class Packet
    {
        /// <summary>
        /// OBEX version 1.0, sent in the Connect fields.
        /// </summary>
        protected const byte ObexVersion = 0x10;
        /// <summary>
        /// The smallest maximum packet length a peer may announce.
        /// </summary>
        public const ushort MinimumMaxPacketLength = 255;

        private byte mCode;
        private HeaderCollection mHeaders = new HeaderCollection();

        protected Packet(byte code)
        {
            mCode = code;
        }

        protected byte Code
        {
            get
            {
                return mCode;
            }
        }

        public HeaderCollection Headers
        {
            get
            {
                return mHeaders;
            }
        }

        public byte[] Serialize()
        {
            MemoryStream s = new MemoryStream();
            s.WriteByte(mCode);
            s.Write(new byte[2], 0, 2);
            SerializeFields(s);
            foreach (Header hdr in mHeaders)
            {
                hdr.Serialize(s);
            }

            if (s.Length > 0xFFFF)
            {
                throw new ObexSerializationException("packet longer than 65535 bytes");
            }
            byte[] buf = s.ToArray();
            BigEndian.GetBytes((ushort)buf.Length).CopyTo(buf, 1);
            return buf;
        }

        protected virtual void SerializeFields(Stream s)
        {
        }

        protected virtual void DeserializeFields(byte[] buf, ref int offset)
        {
        }

        /// <summary>
        /// Reads the fields, then the headers up to the packet's end.
        /// </summary>
        protected void Deserialize(byte[] buf)
        {
            int offset = 3;
            DeserializeFields(buf, ref offset);
            while (offset < buf.Length)
            {
                mHeaders.Add(Header.Deserialize(buf, ref offset, buf.Length));
            }
        }

        /// <summary>
        /// Connect fields: version, flags (0), then the largest packet the sender accepts.
        /// </summary>
        protected static void SerializeConnectFields(Stream s, ushort max_packet_length)
        {
            s.WriteByte(ObexVersion);
            s.WriteByte(0);
            s.Write(BigEndian.GetBytes(max_packet_length), 0, 2);
        }

        protected static ushort DeserializeConnectFields(byte[] buf, ref int offset)
        {
            CheckFields(buf, offset, 4);
            offset += 2;
            return BigEndian.ToUInt16(buf, ref offset);
        }

        protected static void CheckFields(byte[] buf, int offset, int length)
        {
            if (offset + length > buf.Length)
            {
                throw new ObexSerializationException(string.Format("packet 0x{0:X2} too short for its fields", buf[0]));
            }
        }

        /// <summary>
        /// Reads one whole packet: the code and length first, then the rest the length gives.
        /// </summary>
        protected static byte[] ReceivePacket(ITransport transport)
        {
            byte[] head = new byte[3];
            ReceiveFully(transport, head, 0, head.Length);
            int offset = 1;
            int length = BigEndian.ToUInt16(head, ref offset);
            if (length < 3)
            {
                throw new ObexSerializationException(string.Format("packet length {0} too small", length));
            }

            byte[] buf = new byte[length];
            head.CopyTo(buf, 0);
            ReceiveFully(transport, buf, 3, length - 3);
            return buf;
        }

        private static void ReceiveFully(ITransport transport, byte[] buf, int offset, int len)
        {
            while (len > 0)
            {
                int n = transport.Receive(buf, offset, len);
                if (n <= 0)
                {
                    throw new ObexException("connection closed by peer");
                }
                offset += n;
                len -= n;
            }
        }
    }
}
