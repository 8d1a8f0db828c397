using System;

namespace Zentevik.LanmeBex.DataSDK.FR2
{
	/// <summary>
	/// Delivered energy of the FR2 biphasic shock by patient impedance, interpolated between the
	/// device's published figures: 150 J nominal for adults, 50 J nominal with pediatric pads.
	/// </summary>
	internal class FR2Biphasic
	{
		private static readonly int[] sOhms = { 25, 50, 75, 100, 125, 150, 175 };
		private static readonly int[] sAdultJoules = { 128, 150, 155, 157, 159, 160, 158 };
		private static readonly int[] sPediatricJoules = { 43, 50, 51, 52, 53, 53, 52 };

		public decimal AdultEnergyLU(int ohms)
		{
			return LookUp( sAdultJoules, ohms);
		}

		public decimal PediatricEnergyLU(int ohms)
		{
			return LookUp( sPediatricJoules, ohms);
		}

		/// <summary>
		/// Linear between two listed loads, to one decimal; below the first or above the last
		/// load the figure of that end is kept.
		/// </summary>
		private static decimal LookUp(int[] joules, int ohms)
		{
			if (ohms <= sOhms[0]) return joules[0];
			for (int i = 1; i < sOhms.Length; i++)
			{
				if (ohms <= sOhms[i])
				{
					decimal slope = (decimal)(joules[i] - joules[i-1]) / (sOhms[i] - sOhms[i-1]);
					return Math.Round( joules[i-1] + slope * (ohms - sOhms[i-1]), 1);
				}
			}
			return joules[joules.Length - 1];
		}
	}
}
