/*
 * A monitor event that tells whether the patient type is pediatric.
 */
namespace Zentevik.LanmeBex.DataSDK
{
	public interface IPatientAgeTypeEvent : IMonitorEvent
	{
		bool IsPediatric { get; }
	}
}
