using System;
using ATSIICore.Report;

namespace ATSIICore
{
    ///<summary>
    ///  Calculates the JobColorResult.  Assumes that you have already added the actual values and calcualted
    ///  the pass values.  Just does the rest of the job color result calcualtions.
    ///</summary>
    public class JobColorResultCalculator : IJobColorResultCalculator
    {
        /// <summary>
        /// Calculates the average, min, max, and standard deviations.
        /// </summary>
        /// <param name="colorResult">  The job color result to calc.</param>
        public void CalculateJobColorResultValuesFromActualValues(JobColorResult colorResult)
        {
            // Starting at the extremes lets the first value set both min and max.
            double dMin = Double.MaxValue;
            double dMax = Double.MinValue;
            double dTotal = 0.0;
            if (colorResult.ActualValues.Count > 0)
            {
                // Go through list and get max and min
                // and total so we can calculate the mean
                foreach (double dActual in colorResult.ActualValues)
                {
                    dTotal += dActual;

                    if (dActual > dMax)
                    {
                        dMax = dActual;
                    }
                    if (dActual < dMin)
                    {
                        dMin = dActual;
                    }
                }

                //calc average
                double dAverage = dTotal/colorResult.ActualValues.Count;

                // Do standard deviation, first sum the squares.
                double sum = 0;
                foreach (double dval in colorResult.ActualValues)
                {
                    sum += (dval - dAverage)*(dval - dAverage);
                }
                // Sample standard deviation (divides by n-1). With one value this is 0/0, giving
                // NaN. Example: 2, 4, 6 gives mean 4, squares 8, 8/2=4, deviation 2.
                double stdDev = Math.Sqrt(sum/(colorResult.ActualValues.Count - 1));

                // Now populate the colorResults values
                colorResult.AverageValue = dAverage;
                colorResult.MaximumActualValue = dMax;
                colorResult.MinimumActualValue = dMin;
                colorResult.StandardDeviation = stdDev;
            }
            else
            {
                
                // An empty list reports all statistics as zero rather than the starting extremes.
                colorResult.AverageValue = 0;
                colorResult.MaximumActualValue = 0;
                colorResult.MinimumActualValue = 0;
                colorResult.StandardDeviation = 0;
                
            }
        }
    }
}
