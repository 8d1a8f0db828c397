/*
 * A LanmeBexException constructed from a format string and its arguments.
 */
namespace Zentevik.LanmeBex.DataSDK.Impl
{
	public class IncompatibleMeasurementException : LanmeBexException
	{
		public IncompatibleMeasurementException(string format, params object[] args) : base(format, args)
		{
		}
	}
}
