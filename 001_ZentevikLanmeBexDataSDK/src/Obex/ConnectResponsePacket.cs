namespace Zentevik.LanmeBex.DataSDK.Obex
{
	internal class ConnectResponsePacket
	{
		public ConnectResponsePacket(ResponseCode code) { throw new NotImplementedYetException(); }
	}
}
