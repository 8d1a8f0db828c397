namespace Zentevik.LanmeBex.DataSDK.Resources
{
	public class EventNameRM : RM
	{
	}
}
