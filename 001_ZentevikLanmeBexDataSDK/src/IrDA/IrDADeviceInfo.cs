namespace Zentevik.LanmeBex.DataSDK.IrDA
{
	public class IrDADeviceInfo
	{
	}
}
