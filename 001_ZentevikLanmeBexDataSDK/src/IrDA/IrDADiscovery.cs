namespace Zentevik.LanmeBex.DataSDK.IrDA
{
	public static class IrDADiscovery
	{
		public static IrDADeviceInfo[] DiscoverDevices() { throw new NotImplementedYetException(); }
	}
}
