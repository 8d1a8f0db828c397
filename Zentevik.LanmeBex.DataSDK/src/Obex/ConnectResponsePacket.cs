using System.IO;

namespace Zentevik.LanmeBex.DataSDK.Obex
{
    /// <summary>
    /// The answer to a Connect, announcing the largest packet the server accepts.
    /// </summary>
    internal class ConnectResponsePacket : ResponsePacket
    {
        /// <summary>
        /// Announced by this side's servers.
        /// </summary>
        public const ushort DefaultMaxPacketLength = 0x2000;

        private ushort mMaxPacketLength = DefaultMaxPacketLength;

        public ConnectResponsePacket(ResponseCode code)
            : base(code)
        {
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
            mMaxPacketLength = DeserializeConnectFields(buf, ref offset);
        }
    }
}
