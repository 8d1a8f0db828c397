/*
 * Report layout settings: rows, columns, rhythm count and speed as ints, speed and gains as
 * display strings, and a TimeSequential flag.
 */
namespace Zentevik.LanmeBex.DataSDK.TwelveLead
{
    public interface IReportInfo12
    {
        int NRows { get; }
        int NColumns { get; }
        int NRhythms { get; }
        int Speed { get; }
        string SpeedAndUnit { get; }
        string LeadGainAndUnit { get; }
        string LeadGainWithLabelAndUnit { get; }
        string GroupGainAndUnit { get; }
        string GroupGainWithLabelAndUnit { get; }
        bool TimeSequential { get; }
    }
}
