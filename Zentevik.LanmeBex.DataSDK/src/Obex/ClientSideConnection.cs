using System;

using Zentevik.LanmeBex.DataSDK.Net;

namespace Zentevik.LanmeBex.DataSDK.Obex
{
    /// <summary>
    /// The client side of one OBEX connection: Connect, Put, Disconnect. Each call returns the
    /// server's response code.
    /// </summary>
    internal class ClientSideConnection : IDisposable
    {
        private ITransport mTransport;
        private int mPeerMaxPacketLength = Packet.MinimumMaxPacketLength;

        public ClientSideConnection(ITransport transport)
        {
            mTransport = transport;
        }

        /// <summary>
        /// Takes the largest packet the server accepts from its answer.
        /// </summary>
        public ResponseCode Connect()
        {
            Send(new ConnectPacket(ConnectResponsePacket.DefaultMaxPacketLength));
            ConnectResponsePacket response = (ConnectResponsePacket)ResponsePacket.Receive(mTransport, true);
            if (response.ResponseCode == ResponseCode.OK)
            {
                mPeerMaxPacketLength = Math.Max(Packet.MinimumMaxPacketLength, response.MaxPacketLength);
            }
            return response.ResponseCode;
        }

        /// <summary>
        /// Sends body in as many packets as the server's packet length needs: Body headers in
        /// Put packets, each to be answered by Continue, and the last piece in the End-of-Body
        /// header of the Put_F packet. Any answer but Continue before the end stops the put and is
        /// returned.
        /// </summary>
        public ResponseCode Put(byte[] body)
        {
            // 3 bytes of packet code and length, 3 of header id and length
            int room = mPeerMaxPacketLength - 6;
            int offset = 0;
            while (true)
            {
                int len = Math.Min(room, body.Length - offset);
                bool final = offset + len == body.Length;
                byte[] piece = new byte[len];
                Array.Copy(body, offset, piece, 0, len);

                PutPacket put = new PutPacket(final);
                put.Headers.Add(final ? new EndOfBodyHeader(piece) : new Header((byte)HeaderType.Body, piece));
                Send(put);

                ResponseCode code = ResponsePacket.Receive(mTransport, false).ResponseCode;
                if (final || code != ResponseCode.Continue)
                {
                    return code;
                }
                offset += len;
            }
        }

        public ResponseCode Disconnect()
        {
            Send(new RequestPacket(ObexOpCode.Disconnect));
            return ResponsePacket.Receive(mTransport, false).ResponseCode;
        }

        public void Dispose()
        {
            mTransport.Close();
        }

        private void Send(Packet packet)
        {
            byte[] buf = packet.Serialize();
            mTransport.Send(buf, 0, buf.Length);
        }
    }
}
