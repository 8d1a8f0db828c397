namespace Zentevik.LanmeBex.DataSDK.Obex
{
	internal class PutPacket : RequestPacket
	{
	}
}
