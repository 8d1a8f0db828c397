/*
 * A list of case candidates; Add appends a whole other list, keeping its order.
 */
using System.Collections.Generic;

namespace Zentevik.LanmeBex.DataSDK
{
	public class CaseCandidateCollection : List<ICaseCandidate>
	{
		public void Add(CaseCandidateCollection other)
		{
			AddRange(other);
		}
	}
}
