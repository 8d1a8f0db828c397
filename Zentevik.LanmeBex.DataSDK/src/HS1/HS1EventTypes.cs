namespace Zentevik.LanmeBex.DataSDK.HS1
{
    /// <summary>
    /// Event name in the first two bytes of the data of button, cartridge, pad, PSM and shock
    /// status records.
    /// </summary>
    internal enum HS1EventTypes : short
    {
        EVENT_BUTTON_PRESS = 0x10,
        EVENT_BUTTON_PRESS_1_SEC,
        EVENT_BUTTON_PRESS_2_SEC,
        EVENT_BUTTON_PRESS_4_SEC,
        EVENT_BUTTON_PRESS_DEFAULT_DOWN_TIME,
        EVENT_BUTTON_RELEASE_LESS_THAN_1_SEC,
        EVENT_BUTTON_RELEASE_LESS_THAN_2_SEC,
        EVENT_BUTTON_RELEASE_LESS_THAN_4_SEC,
        EVENT_BUTTON_RELEASE_MORE_THAN_4_SEC,
        EVENT_CARTRIDGE_DETECTED = 0x20,
        EVENT_PAD_CONNECTOR_DETECTED = 0x30,
        EVENT_PSM_LOW_IMPEDANCE = 0x40,
        EVENT_PSM_HIGH_IMPEDANCE,
        EVENT_PSM_ZRANGE_LOW,
        EVENT_PSM_ZRANGE_MID,
        EVENT_PSM_ZRANGE_HI,
        EVENT_SHOCK_DELIVERED = 0x50,
        EVENT_SHOCK_FAILED,
    }
}
