using System.Resources;

namespace Zentevik.LanmeBex.DataSDK.Resources
{
	/// <summary>
	/// Strings of one resource file of the SDK, in the current UI culture.
	/// </summary>
	public abstract class RM
	{
		private readonly ResourceManager mResourceManager;

		protected RM(string base_name)
		{
			mResourceManager = new ResourceManager(base_name, typeof(RM).Assembly);
		}

		/// <summary>
		/// The string called name, or name itself when there is none.
		/// </summary>
		public string GetString(string name)
		{
			return GetStringNoDefault(name) ?? name;
		}

		/// <summary>
		/// The string called name, or null when there is none.
		/// </summary>
		public string GetStringNoDefault(string name)
		{
			return mResourceManager.GetString(name);
		}
	}
}
