// Stand-in for the maker's utility library AlraLio.Utility, which can't be had; written from this
// project's calls.
using System.Collections.Generic;

namespace AlraLio.Utility
{
    /// <summary>
    /// Averages of measurements.
    /// </summary>
    public static class Average
    {
        /// <summary>
        /// The element-by-element mean of arrays of one length (e.g. reflectance spectra).
        /// </summary>
        public static double[] AverageArrayListofDoubleArrays(List<double[]> arrays)
        {
            double[] mean = new double[arrays[0].Length];
            foreach (double[] array in arrays)
            {
                for (int i = 0; i < mean.Length; i++)
                {
                    mean[i] += array[i] / arrays.Count;
                }
            }
            return mean;
        }
    }
}
