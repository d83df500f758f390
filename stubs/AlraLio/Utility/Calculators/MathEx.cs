// Stand-in for the maker's utility library AlraLio.Utility.Calculators, which can't be had;
// written from this project's calls.
using System;

namespace AlraLio.Utility.Calculators
{
    /// <summary>
    /// Rounding helpers.
    /// </summary>
    public static class MathEx
    {
        /// <summary>
        /// Rounds to iDigits decimals, halves away from zero (2.345 to 2 digits is 2.35).
        /// </summary>
        public static double Round(double dValue, int iDigits)
        {
            return Math.Round(dValue, iDigits, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Cuts the value to a multiple of 1 / iMultiplier, toward zero (1.23456 with 10000 is 1.2345).
        /// </summary>
        public static double TruncateWithMultiplier(double dValue, int iMultiplier)
        {
            return Math.Truncate(dValue * iMultiplier) / iMultiplier;
        }
    }
}
