/*
 * One interpretation statement: a code with left and right text.
 */
namespace Zentevik.LanmeBex.DataSDK.TwelveLead
{
    public interface IInterpretation
    {
        string Code { get; }
        string LeftStatement { get; }
        string RightStatement { get; }
    }
}
