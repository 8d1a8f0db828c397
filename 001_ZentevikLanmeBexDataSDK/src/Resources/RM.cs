using Zentevik.LanmeBex.DataSDK.Impl;

namespace Zentevik.LanmeBex.DataSDK.Resources
{
	public abstract class RM
	{
		public string GetString(string name) { throw new NotImplementedYetException(); }
		public string GetStringNoDefault(string name) { throw new NotImplementedYetException(); }
	}
}
