using ATSIICore.Report;

namespace ATSIICore
{
    /// <summary>
    /// Fills in a JobColorResult's statistics from its actual values.
    /// </summary>
    public interface IJobColorResultCalculator
    {
        void CalculateJobColorResultValuesFromActualValues(JobColorResult colorResult);
    }
}
