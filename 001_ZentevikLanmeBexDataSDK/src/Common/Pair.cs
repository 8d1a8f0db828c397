namespace Zentevik.LanmeBex.DataSDK.Common
{
	public class Pair<TFirst, TSecond>
	{
		public Pair(TFirst first, TSecond second) { throw new NotImplementedYetException(); }
		public TFirst First { get; }
		public TSecond Second { get; }
	}
}
