using System.IO;
using System.Net;
using System.Net.Sockets;

namespace Zentevik.LanmeBex.DataSDK.Net
{
	/// <summary>
	/// A stream socket of any address family the end point gives (INET or IrDA).
	/// </summary>
	internal class SocketTransport : ITransport
	{
		private Socket mSocket;
		private EndPoint mPeer;

		/// <summary>
		/// Wraps a socket that a listener accepted.
		/// </summary>
		public SocketTransport(Socket socket)
		{
			mSocket = socket;
			mPeer = socket.RemoteEndPoint;
		}

		/// <summary>
		/// Connects to remote_ep; a Receive that waits longer than receive_time_out_ms fails.
		/// </summary>
		public SocketTransport(EndPoint remote_ep, int receive_time_out_ms)
		{
			Socket socket = CreateSocket(remote_ep);
			try
			{
				socket.ReceiveTimeout = receive_time_out_ms;
				socket.Connect(remote_ep);
			}
			catch
			{
				socket.Close();
				throw;
			}
			mSocket = socket;
			mPeer = remote_ep;
		}

		/// <summary>
		/// A stream socket for the end point's family; it throws where the family is not
		/// supported (IrDA on most machines).
		/// </summary>
		public static Socket CreateSocket(EndPoint ep)
		{
			ProtocolType protocol = ep is IPEndPoint ? ProtocolType.Tcp : ProtocolType.Unspecified;
			return new Socket(ep.AddressFamily, SocketType.Stream, protocol);
		}

		public EndPoint Peer
		{
			get
			{
				return mPeer;
			}
		}

		public bool IsOpen
		{
			get
			{
				return mSocket != null && mSocket.Connected;
			}
		}

		public void Close()
		{
			Socket socket = mSocket;
			mSocket = null;
			if (socket != null)
			{
				try
				{
					socket.Shutdown(SocketShutdown.Both);
				}
				catch (SocketException)
				{
				}
				socket.Close();
			}
		}

		public void Send(byte[] buf, int offset, int len)
		{
			while (len > 0)
			{
				int n = mSocket.Send(buf, offset, len, SocketFlags.None);
				offset += n;
				len -= n;
			}
		}

		public void Send(Stream data)
		{
			byte[] buf = new byte[4096];
			int n;
			while ((n = data.Read(buf, 0, buf.Length)) > 0)
			{
				Send(buf, 0, n);
			}
		}

		/// <summary>
		/// Returns 0 once the peer has closed the connection.
		/// </summary>
		public int Receive(byte[] buf, int offset, int len)
		{
			return mSocket.Receive(buf, offset, len, SocketFlags.None);
		}

		/// <summary>
		/// Copies everything the peer sends until it closes the connection.
		/// </summary>
		public int Receive(Stream data)
		{
			byte[] buf = new byte[4096];
			int total = 0;
			int n;
			while ((n = Receive(buf, 0, buf.Length)) > 0)
			{
				data.Write(buf, 0, n);
				total += n;
			}
			return total;
		}
	}
}
