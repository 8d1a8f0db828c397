/*
 * Library exception type; the parameterless constructor passes an empty message to
 * LanmeBexException.
 */
using Zentevik.LanmeBex.DataSDK;

namespace Zentevik.LanmeBex.DataSDK
{
	public class NotImplementedYetException : LanmeBexException
	{
		public NotImplementedYetException( string what) : base( what)
		{
		}

		public NotImplementedYetException() : base( "")
		{
		}
	}
}
