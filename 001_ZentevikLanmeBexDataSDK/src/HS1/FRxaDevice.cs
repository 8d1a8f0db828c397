namespace Zentevik.LanmeBex.DataSDK.HS1
{
	public class FRxaDevice : HS1BaseDevice
	{
	}
}
