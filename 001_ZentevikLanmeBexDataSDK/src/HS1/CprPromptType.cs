namespace Zentevik.LanmeBex.DataSDK.HS1
{
	public enum CprPromptType : short
	{
		CPR_LONG,
	}
}
