/*
 * Shock series choices whose short values equal their suffixes, 1 to 4.
 */
namespace Zentevik.LanmeBex.DataSDK.HS1
{
    public enum ShockSeriesType : short
    {
        SHOCK_SERIES_1 = 1,
        SHOCK_SERIES_2 = 2,
        SHOCK_SERIES_3 = 3,
        SHOCK_SERIES_4 = 4,
    }
}
