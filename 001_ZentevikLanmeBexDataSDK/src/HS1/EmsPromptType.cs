namespace Zentevik.LanmeBex.DataSDK.HS1
{
	public enum EmsPromptType
	{
		EMS_PROMPT_NONE,
	}
}
