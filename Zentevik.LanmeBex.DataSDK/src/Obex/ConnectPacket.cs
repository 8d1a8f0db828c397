/*
 * Serialize writes the Connect fields after the code and length: version 1.0, zero flags, then
 * mMaxPacketLength big-endian.
 */
using System.IO;

namespace Zentevik.LanmeBex.DataSDK.Obex
{
    /// <summary>
    /// The Connect request, announcing the largest packet the client accepts.
    /// </summary>
    internal class ConnectPacket : RequestPacket
    {
        private ushort mMaxPacketLength;

        /// <summary>
        /// Announces 255, the smallest length a peer may announce.
        /// </summary>
        public ConnectPacket()
            : this(MinimumMaxPacketLength)
        {
        }

        public ConnectPacket(ushort max_packet_length)
            : base(ObexOpCode.Connect)
        {
            mMaxPacketLength = max_packet_length;
        }

        public ushort MaxPacketLength
        {
            get
            {
                return mMaxPacketLength;
            }
        }

        protected override void SerializeFields(Stream s)
        {
            SerializeConnectFields(s, mMaxPacketLength);
        }

        protected override void DeserializeFields(byte[] buf, ref int offset)
        {
            // Overwrites the constructor's length; throws when fewer than four field bytes remain.
            mMaxPacketLength = DeserializeConnectFields(buf, ref offset);
        }
    }
}
