using System;

namespace Zentevik.LanmeBex.DataSDK
{
	/// <summary>
	/// Thrown when a case is stored under an id that the store already holds.
	/// </summary>
	public class AlreadyExistException : LanmeBexException
	{
		public AlreadyExistException(string format, params object[] args) : base(format, args)
		{
		}

		public AlreadyExistException(Exception inner, string format, params object[] args) : base(inner, format, args)
		{
		}
	}
}
