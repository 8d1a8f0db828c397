/*
 * A case candidate that also takes a write-only pediatric-pads flag.
 */
namespace Zentevik.LanmeBex.DataSDK
{
	public interface IFR2CaseCandidate : ICaseCandidate
	{
		bool WithPediatricPads { set; }
	}
}
