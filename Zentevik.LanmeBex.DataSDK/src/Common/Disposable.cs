using System;

namespace Zentevik.LanmeBex.DataSDK.Common
{
	/// <summary>
	/// The Dispose pattern: subclasses release their resources in Dispose(bool), which runs once.
	/// </summary>
	public abstract class Disposable : IDisposable
	{
		private bool mDisposed;

		~Disposable()
		{
			Dispose(false);
		}

		public void Dispose()
		{
			if (!mDisposed)
			{
				mDisposed = true;
				Dispose(true);
			}
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Releases managed resources when disposing is true; the finalizer passes false.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
		}
	}
}
