using Zentevik.LanmeBex.DataSDK.Net;

namespace Zentevik.LanmeBex.DataSDK.Obex
{
    /// <summary>
    /// A request from client to server; the op code's bit 0x80 marks the final packet.
    /// </summary>
    internal class RequestPacket : Packet
    {
        public RequestPacket(ObexOpCode op_code)
            : base((byte)op_code)
        {
        }

        public ObexOpCode OpCode
        {
            get
            {
                return (ObexOpCode)Code;
            }
        }

        /// <summary>
        /// SetPath carries flags and constants bytes before its headers.
        /// </summary>
        protected override void DeserializeFields(byte[] buf, ref int offset)
        {
            if (OpCode == ObexOpCode.SetPath)
            {
                CheckFields(buf, offset, 2);
                offset += 2;
            }
        }

        /// <summary>
        /// Reads the next request; a Connect comes back as a ConnectPacket and a Put as a
        /// PutPacket.
        /// </summary>
        public static RequestPacket Receive(ITransport transport)
        {
            byte[] buf = ReceivePacket(transport);
            ObexOpCode op_code = (ObexOpCode)buf[0];
            RequestPacket packet;
            switch (op_code)
            {
                case ObexOpCode.Connect:
                    packet = new ConnectPacket();
                    break;

                case ObexOpCode.Put:
                case ObexOpCode.Put_F:
                    packet = new PutPacket(op_code == ObexOpCode.Put_F);
                    break;

                default:
                    packet = new RequestPacket(op_code);
                    break;
            }
            packet.Deserialize(buf);
            return packet;
        }
    }
}
