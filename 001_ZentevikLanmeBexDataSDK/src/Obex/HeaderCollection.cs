using System;
using System.Collections.Generic;

namespace Zentevik.LanmeBex.DataSDK.Obex
{
	internal class HeaderCollection : List<Header>
	{
		public IEnumerable<Header> Select(Predicate<Header> predicate) { throw new NotImplementedYetException(); }
	}
}
