/*
 * A List of ITrending items that adds no members of its own.
 */
using System.Collections.Generic;

namespace Zentevik.LanmeBex.DataSDK
{
	public class TrendingCollection : List<ITrending>
	{
	}
}
