namespace Zentevik.LanmeBex.DataSDK.HS1
{
	public enum EmsPromptType : short
	{
		EMS_PROMPT_NONE,
	}
}
