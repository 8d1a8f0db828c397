namespace Zentevik.LanmeBex.DataSDK.HS1
{
    /// <summary>
    /// Length of the CPR coaching; stored as a 16-bit setting.
    /// </summary>
    public enum CprPromptType : short
    {
        CPR_SHORT = 0,
        CPR_LONG = 1,
    }
}
