/*
 * Internal three-level range as int: Low 0, Mid 1, Hi 2.
 */
namespace Zentevik.LanmeBex.DataSDK.HS1
{
    internal enum ZRangeType : int
    {
        Low,
        Mid,
        Hi
    };
}
