/*
 * ECG waveform access by channel index. RhythmChannel and TwelveLeadChannel turn a rhythm slot, or
 * a row and column, into the index that ChannelData and LeadName take.
 */
namespace Zentevik.LanmeBex.DataSDK.TwelveLead
{
    public interface  IECG12
    {
        int NChannels { get; }
        int NRhythmChannels { get; }
        int RhythmChannel(int rhythm_index);
        int TwelveLeadChannel(int row, int column);
        IChannelData ChannelData(int channel_index);
        string LeadName(int channel_index);
        string Filters { get; }
        int SamplingRate { get; }

        int NRows { get; }
        int NColumns { get; }
        float LeadGain { get; }
        float GroupGain { get; }
    }
}
