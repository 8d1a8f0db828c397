namespace Zentevik.LanmeBex.DataSDK.ErXmlDevice
{
	public interface IEventParser
	{
	}
}
