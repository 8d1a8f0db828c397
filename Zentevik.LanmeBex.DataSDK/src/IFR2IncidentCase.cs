/*
 * An incident case whose nullable pediatric-pads flag can be read and set.
 */
namespace Zentevik.LanmeBex.DataSDK
{
	public interface IFR2IncidentCase : IIncidentCase
	{
		bool? WithPediatricPads { get; set; }
	}
}
