using System;

namespace Zentevik.LanmeBex.DataSDK.HS1
{
    /// <summary>
    /// Delivered energy of the biphasic shock by patient impedance, from the device's published
    /// figures at 25 to 175 ohms; linear between the points, the end values outside them.
    /// </summary>
    internal class HS1Biphasic
    {
        private static readonly int[] sOhms = { 25, 50, 75, 100, 125, 150, 175 };
        private static readonly decimal[] sAdult = { 128, 150, 155, 157, 159, 160, 158 };
        private static readonly decimal[] sPediatric = { 43, 51, 53, 53, 54, 54, 54 };

        private decimal[] mAdult;
        private decimal[] mPediatric;

        public HS1Biphasic()
            : this(sAdult, sPediatric)
        {
        }

        /// <summary>
        /// Tables of another device of the family, given at the same impedances.
        /// </summary>
        protected HS1Biphasic(decimal[] adult, decimal[] pediatric)
        {
            mAdult = adult;
            mPediatric = pediatric;
        }

        public decimal AdultEnergyLU(int ohms)
        {
            return Lookup(mAdult, ohms);
        }

        public decimal PediatricEnergyLU(int ohms)
        {
            return Lookup(mPediatric, ohms);
        }

        /// <summary>
        /// E.g. 60 ohms lies 10/25 of the way from 50 to 75, so the adult energy is 150 + 0.4 * 5 = 152 J.
        /// </summary>
        private static decimal Lookup(decimal[] joules, int ohms)
        {
            if (ohms <= sOhms[0])
            {
                return joules[0];
            }
            for (int i = 1; i < sOhms.Length; i++)
            {
                if (ohms <= sOhms[i])
                {
                    return Math.Round(joules[i - 1] + (joules[i] - joules[i - 1]) * (ohms - sOhms[i - 1]) / (sOhms[i] - sOhms[i - 1]), 1);
                }
            }
            return joules[joules.Length - 1];
        }
    }
}
