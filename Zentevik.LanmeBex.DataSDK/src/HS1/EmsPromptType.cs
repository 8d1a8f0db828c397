namespace Zentevik.LanmeBex.DataSDK.HS1
{
    /// <summary>
    /// When the device prompts to call emergency services; stored as a 16-bit setting.
    /// </summary>
    public enum EmsPromptType : short
    {
        EMS_PROMPT_NONE = 0,
        EMS_PROMPT_AT_START = 1,
        EMS_PROMPT_AT_FIRST_SHOCK = 2,
    }
}
