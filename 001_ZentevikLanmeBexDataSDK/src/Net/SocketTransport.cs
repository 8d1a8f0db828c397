using System.IO;
using System.Net;
using Zentevik.LanmeBex.DataSDK.HS1;

namespace Zentevik.LanmeBex.DataSDK.Net
{
	internal class SocketTransport : ITransport
	{
		public EndPoint Peer { get; }
		public bool IsOpen { get; }
		public void Close() { throw new NotImplementedYetException(); }
		public void Send(byte[] buf, int offset, int len) { throw new NotImplementedYetException(); }
		public void Send(System.IO.Stream data) { throw new NotImplementedYetException(); }
		public int Receive(byte[] buf, int offset, int len) { throw new NotImplementedYetException(); }
		public int Receive(System.IO.Stream data) { throw new NotImplementedYetException(); }
	}
}
