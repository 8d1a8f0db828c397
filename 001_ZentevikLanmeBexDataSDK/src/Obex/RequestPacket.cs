namespace Zentevik.LanmeBex.DataSDK.Obex
{
	internal class RequestPacket
	{
		public ObexOpCode OpCode { get; }
		public HeaderCollection Headers { get; }
	}
}
