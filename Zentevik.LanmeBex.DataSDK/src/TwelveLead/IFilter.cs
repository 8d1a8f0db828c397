/*
 * Internal filters applied to short sample arrays, whole, by length, or by offset and length, with
 * enums listing high-pass, low-pass and line filter choices.
 */
namespace Zentevik.LanmeBex.DataSDK.TwelveLead
{
    internal enum HighPassFilterType {HP_None, HP005, HP015, HP050}
    internal enum LowPassFilterType  {LP_None, LP150, LP100, LP40}
    internal enum LineFilterType {LF_None, LF_Unknown, LF50, LF60, LF5060}

    internal interface IFilter
    {
        void Apply(short[] data);
        void Apply(short[] data, int len);
        void Apply(short[] data, int offset, int len);
    }
}
