using System;

namespace Zentevik.LanmeBex.DataSDK
{
	/// <summary>
	/// Base of the SDK's own exceptions; the message may be a format string with its arguments.
	/// </summary>
	public class LanmeBexException : Exception
	{
		public LanmeBexException(string what) : base(what)
		{
		}

		public LanmeBexException(string format, params object[] args) : base(Format(format, args))
		{
		}

		public LanmeBexException(Exception inner, string format, params object[] args) : base(Format(format, args), inner)
		{
		}

		private static string Format(string format, object[] args)
		{
			return (args == null || args.Length == 0) ? format : string.Format(format, args);
		}
	}
}
