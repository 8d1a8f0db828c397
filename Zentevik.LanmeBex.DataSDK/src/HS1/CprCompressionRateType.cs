namespace Zentevik.LanmeBex.DataSDK.HS1
{
    /// <summary>
    /// Compression rate of the CPR metronome, valued in compressions a minute.
    /// </summary>
    public enum CprCompressionRateType : short
    {
        CPR_COMPRESSION_RATE_100 = 100,
    }
}
