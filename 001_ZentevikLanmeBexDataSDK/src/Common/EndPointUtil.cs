using System.Net;

namespace Zentevik.LanmeBex.DataSDK.Common
{
	public static class EndPointUtil
	{
		public static bool SameDevice(EndPoint ep1, EndPoint ep2) { throw new NotImplementedYetException(); }
	}
}
