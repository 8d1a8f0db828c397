namespace Zentevik.LanmeBex.DataSDK.ErXml
{
	public class waveFormListWaveForm
	{
	}
}
