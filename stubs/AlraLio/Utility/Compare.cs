// Stand-in for the maker's utility library AlraLio.Utility, which can't be had; written from this
// project's calls.
using System;

namespace AlraLio.Utility
{
    /// <summary>
    /// Comparisons of doubles within a tolerance.
    /// </summary>
    public static class Compare
    {
        /// <summary>
        /// The tolerance of IsEqual and ArrayOneDimension when none is given.
        /// </summary>
        public const double DEFAULT_TOLERANCE = 0.000001;

        public static bool IsEqual(double d1, double d2)
        {
            return IsEqual(d1, d2, DEFAULT_TOLERANCE);
        }

        public static bool IsEqual(double d1, double d2, double dTolerance)
        {
            return d1 == d2 || Math.Abs(d1 - d2) <= dTolerance;
        }

        /// <summary>
        /// True when both arrays are null, or both have the same length and equal values.
        /// </summary>
        public static bool ArrayOneDimension(double[] array1, double[] array2)
        {
            if (array1 == null || array2 == null)
            {
                return array1 == array2;
            }
            if (array1.Length != array2.Length)
            {
                return false;
            }
            for (int i = 0; i < array1.Length; i++)
            {
                if (!IsEqual(array1[i], array2[i]))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
