using System;

namespace ATSIICore.Report
{
    /// <summary>
    /// Judges a difference from target against a tolerance.
    /// </summary>
    public class ToleranceStatusEvaluator
    {
        /// <summary>
        /// True when the difference, either way, lies beyond the control tolerance.
        /// </summary>
        public bool IsStatusControlExceeded(double dDifference, double dControlTolerance)
        {
            return Math.Abs(dDifference) > dControlTolerance;
        }
    }
}
