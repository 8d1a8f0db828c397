using System.Collections.Generic;

namespace Zentevik.LanmeBex.DataSDK
{
	public class BP3Collection : List<IBP3>
	{
		public BP3Collection() { throw new NotImplementedYetException(); }
		public BP3Collection(BP3Collection other) { throw new NotImplementedYetException(); }
		public void Add(BP3Collection other) { throw new NotImplementedYetException(); }
	}
}
