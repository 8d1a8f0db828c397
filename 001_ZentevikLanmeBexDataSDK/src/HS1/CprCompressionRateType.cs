namespace Zentevik.LanmeBex.DataSDK.HS1
{
	public enum CprCompressionRateType : short
	{
		CPR_COMPRESSION_RATE_100,
	}
}
