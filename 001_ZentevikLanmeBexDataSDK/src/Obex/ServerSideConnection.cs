using System;

namespace Zentevik.LanmeBex.DataSDK.Obex
{
	internal class ServerSideConnection : IDisposable
	{
		public object Transport { get; }
		public RequestPacket ReceiveRequest() { throw new NotImplementedYetException(); }
		public void SendPacket(ConnectResponsePacket packet) { throw new NotImplementedYetException(); }
		public void SendResponse(ResponseCode code) { throw new NotImplementedYetException(); }
		public byte[] ContinuePutResponse(PutPacket put) { throw new NotImplementedYetException(); }
		public void Close() { throw new NotImplementedYetException(); }
		public void Dispose() { throw new NotImplementedYetException(); }
	}
}
