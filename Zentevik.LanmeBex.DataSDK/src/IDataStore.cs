namespace Zentevik.LanmeBex.DataSDK
{
	/// <summary>
	/// A store that imported cases are written into.
	/// </summary>
	public interface IDataStore
	{
		string Path { get; }
	}
}
