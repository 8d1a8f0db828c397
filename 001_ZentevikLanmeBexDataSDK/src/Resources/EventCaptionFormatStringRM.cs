namespace Zentevik.LanmeBex.DataSDK.Resources
{
	public class EventCaptionFormatStringRM : RM
	{
	}
}
