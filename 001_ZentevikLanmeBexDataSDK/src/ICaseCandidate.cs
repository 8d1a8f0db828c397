namespace Zentevik.LanmeBex.DataSDK
{
	public interface ICaseCandidate
	{
	}
}
