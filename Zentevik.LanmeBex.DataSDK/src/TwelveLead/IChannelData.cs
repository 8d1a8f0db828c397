/*
 * One channel's short samples, readable whole or by start and count, with range validity checks
 * and scaled float output.
 */
namespace Zentevik.LanmeBex.DataSDK.TwelveLead
{
    public interface IChannelData
    {
        int ChannelIndex { get; }
        int NSamples { get; }
        bool AreDataValid(int start_sample, int n_samples);
        short[] Data { get; }
        short[] GetData(int start_sample, int n_samples);
        float Gain { get; }
        float LSBuv { get; }
        float[] GetScaledData(int start_sample, int n_samples);
    }
}
