/*
 * A list of IBP3 readings that can be copied from another such list or have one appended.
 */
using System.Collections.Generic;

namespace Zentevik.LanmeBex.DataSDK
{
	public class BP3Collection : List<IBP3>
	{
		public BP3Collection()
		{
		}

		public BP3Collection(BP3Collection other) : base(other)
		{
		}

		public void Add(BP3Collection other)
		{
			AddRange(other);
		}
	}
}
