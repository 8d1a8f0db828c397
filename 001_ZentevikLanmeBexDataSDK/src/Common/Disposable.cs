using System;

namespace Zentevik.LanmeBex.DataSDK.Common
{
	public abstract class Disposable : IDisposable
	{
		public void Dispose() { throw new NotImplementedYetException(); }
		protected virtual void Dispose(bool disposing) { throw new NotImplementedYetException(); }
	}
}
