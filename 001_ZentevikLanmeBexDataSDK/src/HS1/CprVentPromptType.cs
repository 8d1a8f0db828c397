namespace Zentevik.LanmeBex.DataSDK.HS1
{
	public enum CprVentPromptType
	{
		CPR_PROMPT_NO_VENT,
	}
}
