namespace Zentevik.LanmeBex.DataSDK.Impl
{
	public class LocalFileDataStore
	{
		public const string FILE_EXT = ".hic";
	}
}
