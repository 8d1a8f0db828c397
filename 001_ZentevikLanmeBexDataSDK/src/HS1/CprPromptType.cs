namespace Zentevik.LanmeBex.DataSDK.HS1
{
	public enum CprPromptType
	{
		CPR_LONG,
	}
}
