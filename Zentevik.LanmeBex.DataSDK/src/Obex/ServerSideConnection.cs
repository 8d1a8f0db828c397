using System;
using System.IO;

using Zentevik.LanmeBex.DataSDK.Net;

namespace Zentevik.LanmeBex.DataSDK.Obex
{
    /// <summary>
    /// The server side of one OBEX connection: it reads requests and sends the responses.
    /// </summary>
    internal class ServerSideConnection : IDisposable
    {
        private ITransport mTransport;

        public ServerSideConnection(ITransport transport)
        {
            mTransport = transport;
        }

        public object Transport
        {
            get
            {
                return mTransport;
            }
        }

        public RequestPacket ReceiveRequest()
        {
            return RequestPacket.Receive(mTransport);
        }

        public void SendPacket(ConnectResponsePacket packet)
        {
            Send(packet);
        }

        public void SendResponse(ResponseCode code)
        {
            Send(new ResponsePacket(code));
        }

        /// <summary>
        /// Serves a Put of several packets from its first (non-final) packet on: each packet's
        /// Body and End-of-Body values are appended, Continue answers every non-final packet and
        /// OK the final one. Returns the whole body, or null when the client aborts (answered OK)
        /// or sends another request (answered Bad Request).
        /// </summary>
        public byte[] ContinuePutResponse(PutPacket put)
        {
            MemoryStream body = new MemoryStream();
            while (true)
            {
                foreach (Header hdr in put.Headers)
                {
                    if (hdr.HeaderId == (byte)HeaderType.Body || hdr.HeaderId == (byte)HeaderType.EndOfBody)
                    {
                        body.Write(hdr.Data, 0, hdr.Data.Length);
                    }
                }

                if (put.OpCode == ObexOpCode.Put_F)
                {
                    SendResponse(ResponseCode.OK);
                    return body.ToArray();
                }

                SendResponse(ResponseCode.Continue);
                RequestPacket next = ReceiveRequest();
                put = next as PutPacket;
                if (put == null)
                {
                    SendResponse(next.OpCode == ObexOpCode.Abort ? ResponseCode.OK : ResponseCode.BadRequest);
                    return null;
                }
            }
        }

        public void Close()
        {
            mTransport.Close();
        }

        public void Dispose()
        {
            Close();
        }

        private void Send(Packet packet)
        {
            byte[] buf = packet.Serialize();
            mTransport.Send(buf, 0, buf.Length);
        }
    }
}
