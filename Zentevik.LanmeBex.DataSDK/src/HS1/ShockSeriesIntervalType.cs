/*
 * Shock series intervals as shorts; -1 marks the infinite choice.
 */
namespace Zentevik.LanmeBex.DataSDK.HS1
{
    public enum ShockSeriesIntervalType : short
    {
        SHOCK_INTERVAL_INFINITE = -1,
        SHOCK_INTERVAL_1 = 60,
        SHOCK_INTERVAL_2 = 120,
    }
}
