/*
 * Pause interval choices stored as short; each value is six times its name's suffix, e.g.
 * PAUSE_INTERVAL_05 is 30.
 */
namespace Zentevik.LanmeBex.DataSDK.HS1
{
   public enum PauseIntervalType:short
    {
        PAUSE_INTERVAL_05=30,
        PAUSE_INTERVAL_15 = 90,
        PAUSE_INTERVAL_10 = 60,
        PAUSE_INTERVAL_20 = 120,
        PAUSE_INTERVAL_25 = 150,
        PAUSE_INTERVAL_30 = 180,
    }
}
