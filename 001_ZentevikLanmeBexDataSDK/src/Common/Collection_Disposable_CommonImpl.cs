using System.Collections.Generic;

namespace Zentevik.LanmeBex.DataSDK.Common
{
	public class Collection_Disposable_CommonImpl<T> : List<T>
	{
	}
}
