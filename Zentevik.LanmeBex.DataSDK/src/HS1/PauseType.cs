/*
 * Two pause protocol choices, stored as short values 0 and 1.
 */
namespace Zentevik.LanmeBex.DataSDK.HS1
{
    public enum PauseType : short
    {
        PROTOCOL_STANDARD_NSA =0,
        PROTOCOL_SMART_NSA = 1,
    

    }
}
