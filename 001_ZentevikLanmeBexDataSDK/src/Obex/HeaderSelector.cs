using System;

namespace Zentevik.LanmeBex.DataSDK.Obex
{
	internal static class HeaderSelector
	{
		public static Predicate<Header> Selector(byte header_id) { throw new NotImplementedYetException(); }
	}
}
