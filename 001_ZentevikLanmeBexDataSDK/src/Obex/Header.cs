namespace Zentevik.LanmeBex.DataSDK.Obex
{
	internal class Header
	{
	}
}
