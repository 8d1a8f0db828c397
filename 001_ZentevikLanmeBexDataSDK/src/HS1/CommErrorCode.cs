namespace Zentevik.LanmeBex.DataSDK.HS1
{
	public enum CommErrorCode
	{
		SUCCESS,
	}
}
