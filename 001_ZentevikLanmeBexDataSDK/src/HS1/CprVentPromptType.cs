namespace Zentevik.LanmeBex.DataSDK.HS1
{
	public enum CprVentPromptType : ushort
	{
		CPR_PROMPT_NO_VENT,
	}
}
