namespace Zentevik.LanmeBex.DataSDK
{
	public interface IIncidentCase
	{
	}
}
