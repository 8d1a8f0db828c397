/*
 * A LanmeBexException constructed from one message string given to its base.
 */
namespace Zentevik.LanmeBex.DataSDK.Impl
{
	public class InternalException : LanmeBexException
	{
		public InternalException(string msg) : base(msg)
		{
		}
	}
}
