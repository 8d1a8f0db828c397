using System.IO;

namespace Zentevik.LanmeBex.DataSDK
{
	public interface IDataStore
	{
		string Path { get; }
	}
}
