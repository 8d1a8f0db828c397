namespace Zentevik.LanmeBex.DataSDK.Impl
{
	/// <summary>
	/// A record could not be decoded from a buffer; the offset tells where.
	/// </summary>
	public class DeserializationException : LanmeBexException
	{
		public DeserializationException(string msg, byte[] buf, int offset)
			: base("{0} (offset {1} of {2} bytes)", msg, offset, buf == null ? 0 : buf.Length)
		{
		}
	}
}
