namespace Zentevik.LanmeBex.DataSDK.Obex
{
	internal enum HeaderType : byte
	{
		EndOfBody,
	}
}
