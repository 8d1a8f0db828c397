namespace Zentevik.LanmeBex.DataSDK.HS1
{
	public enum CprCompressionRateType
	{
		CPR_COMPRESSION_RATE_100,
	}
}
