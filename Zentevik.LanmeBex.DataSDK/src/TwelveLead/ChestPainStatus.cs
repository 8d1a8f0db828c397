/*
 * Internal chest pain states: unknown 0, then none, primary and secondary.
 */
namespace Zentevik.LanmeBex.DataSDK.TwelveLead
{
    internal enum ChestPainStatus
    {
        unknown,
        none,
        primary,
        secondary
    }
}
