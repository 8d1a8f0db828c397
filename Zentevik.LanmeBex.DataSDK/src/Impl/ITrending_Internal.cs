/*
 * Extends ITrending with a write-only epoch and a settable source string.
 */
namespace Zentevik.LanmeBex.DataSDK.Impl
{
    internal interface ITrending_Internal : Zentevik.LanmeBex.DataSDK.ITrending
    {
        System.DateTime Epoch { set; }
       string TrendingSource { get; set; }

    }
}
