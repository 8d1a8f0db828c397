namespace Zentevik.LanmeBex.DataSDK.HS1
{
	public class G5Configuration : FRxConfiguration
	{
		internal G5Configuration(byte[] buf, ref int offset) { throw new NotImplementedYetException(); }
	}
}
