using System;
using System.Net;
using System.Net.Sockets;

using Zentevik.LanmeBex.DataSDK.Net;

namespace Zentevik.LanmeBex.DataSDK.Obex
{
    /// <summary>
    /// Accepts OBEX connections on a local end point in the background and hands each one to the
    /// handler as a ServerSideConnection over a SocketTransport.
    /// </summary>
    internal class ObexAsyncListener
    {
        private EndPoint mLocalEndPoint;
        private Socket mSocket;
        private ConnectHandler mHandler;

        public ObexAsyncListener(EndPoint local_ep)
        {
            mLocalEndPoint = local_ep;
        }

        /// <summary>
        /// Binds and listens, then returns; it throws when the socket cannot be had.
        /// </summary>
        public void Start(ConnectHandler handler)
        {
            Socket socket = SocketTransport.CreateSocket(mLocalEndPoint);
            try
            {
                socket.Bind(mLocalEndPoint);
                socket.Listen(5);
            }
            catch
            {
                socket.Close();
                throw;
            }
            mHandler = handler;
            mSocket = socket;
            socket.BeginAccept(new AsyncCallback(OnAccept), socket);
        }

        public void Stop()
        {
            Socket socket = mSocket;
            mSocket = null;
            if (socket != null)
            {
                socket.Close();
            }
        }

        private void OnAccept(IAsyncResult ar)
        {
            Socket socket = (Socket)ar.AsyncState;
            Socket accepted;
            try
            {
                accepted = socket.EndAccept(ar);
            }
            catch (Exception ex)
            {
                // The listening socket was closed by Stop.
                if (mSocket == socket)
                {
                    TraceLog.LogException(ex);
                }
                return;
            }

            try
            {
                socket.BeginAccept(new AsyncCallback(OnAccept), socket);
            }
            catch (ObjectDisposedException)
            {
            }

            try
            {
                mHandler(this, new ServerSideConnection(new SocketTransport(accepted)));
            }
            catch (Exception ex)
            {
                TraceLog.LogException(ex);
                accepted.Close();
            }
        }

        public delegate void ConnectHandler(ObexAsyncListener listener, ServerSideConnection conn);
    }
}
