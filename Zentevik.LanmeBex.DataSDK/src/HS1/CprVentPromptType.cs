namespace Zentevik.LanmeBex.DataSDK.HS1
{
    /// <summary>
    /// Ventilation prompting during CPR, by compression-to-ventilation ratio; stored as UInt16.
    /// </summary>
    public enum CprVentPromptType : ushort
    {
        CPR_PROMPT_NO_VENT = 0,
        CPR_PROMPT_30_2 = 1,
        CPR_PROMPT_15_2 = 2,
    }
}
