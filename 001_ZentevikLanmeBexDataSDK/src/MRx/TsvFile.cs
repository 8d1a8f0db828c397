using System;
using System.IO;

namespace Zentevik.LanmeBex.DataSDK.MRx
{
	internal class TsvFile : IDisposable
	{
		public TsvFile(string path) { throw new NotImplementedYetException(); }
		public Stream GetIndexFileStream() { throw new NotImplementedYetException(); }
		public byte[] RoutingHeaderData { get; }
		public void Dispose() { throw new NotImplementedYetException(); }
	}
}
