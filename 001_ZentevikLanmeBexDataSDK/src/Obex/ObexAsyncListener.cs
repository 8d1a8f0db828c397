using System.Net;

namespace Zentevik.LanmeBex.DataSDK.Obex
{
	internal class ObexAsyncListener
	{
		public ObexAsyncListener(EndPoint local_ep) { throw new NotImplementedYetException(); }
		public void Start(ConnectHandler handler) { throw new NotImplementedYetException(); }
		public void Stop() { throw new NotImplementedYetException(); }
		public delegate void ConnectHandler(ObexAsyncListener listener, ServerSideConnection conn);
	}
}
