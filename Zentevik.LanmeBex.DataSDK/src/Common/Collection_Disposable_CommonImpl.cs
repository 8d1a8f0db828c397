using System;
using System.Collections.Generic;

namespace Zentevik.LanmeBex.DataSDK.Common
{
	/// <summary>
	/// A list that owns its items: disposing it disposes each item and empties it.
	/// </summary>
	public class Collection_Disposable_CommonImpl<T> : List<T>, IDisposable where T : IDisposable
	{
		public void Dispose()
		{
			foreach (T item in this)
			{
				if (item != null)
				{
					item.Dispose();
				}
			}
			Clear();
		}
	}
}
