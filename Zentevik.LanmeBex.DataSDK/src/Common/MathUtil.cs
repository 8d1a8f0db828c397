using System;

namespace Zentevik.LanmeBex.DataSDK.Common
{
	public static class MathUtil
	{
		/// <summary>
		/// The smallest multiple of increment at or above v.
		/// </summary>
		public static float RoundUpNice(float v, float increment)
		{
			return (float)(Math.Ceiling(v / increment) * increment);
		}

		/// <summary>
		/// The largest multiple of increment at or below v.
		/// </summary>
		public static float RoundDownNice(float v, float increment)
		{
			return (float)(Math.Floor(v / increment) * increment);
		}
	}
}
