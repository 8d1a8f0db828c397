namespace Zentevik.LanmeBex.DataSDK.Obex
{
	internal class EndOfBodyHeader : Header
	{
		public byte[] Value { get; }
	}
}
