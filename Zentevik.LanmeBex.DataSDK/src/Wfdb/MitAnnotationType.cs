/*
 * Internal MIT annotation codes; only NOTE, value 22, is defined.
 */
namespace Zentevik.LanmeBex.DataSDK.Wfdb
{
    internal enum MitAnnotationType
    {
        NOTE = 22
    }
}
