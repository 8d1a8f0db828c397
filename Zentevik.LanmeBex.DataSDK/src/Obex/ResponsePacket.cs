using Zentevik.LanmeBex.DataSDK.Net;

namespace Zentevik.LanmeBex.DataSDK.Obex
{
    /// <summary>
    /// A server's answer to a request.
    /// </summary>
    internal class ResponsePacket : Packet
    {
        public ResponsePacket(ResponseCode code)
            : base((byte)code)
        {
        }

        public ResponseCode ResponseCode
        {
            get
            {
                return (ResponseCode)Code;
            }
        }

        /// <summary>
        /// Reads the answer to a request; the answer to a Connect carries the Connect fields.
        /// </summary>
        public static ResponsePacket Receive(ITransport transport, bool to_connect)
        {
            byte[] buf = ReceivePacket(transport);
            ResponsePacket packet = to_connect ? new ConnectResponsePacket((ResponseCode)buf[0]) : new ResponsePacket((ResponseCode)buf[0]);
            packet.Deserialize(buf);
            return packet;
        }
    }
}
