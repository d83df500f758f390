using ATSIICore.Density;
using ATSIICore.Jobs;

namespace ATSIICore.OutputGenerator
{
    /// <summary>
    /// Makes the info holder of a sheet side for each CLF write.
    /// </summary>
    public class JobAndDensityInfoHolderFactory
    {
        public virtual JobAndDensityInfoHolder CreateJobAndDensityInfoHolder(Job job, IDensityCollectorHolder densityCollectorHolder,
            int iStartingColumnNumber, bool bFront)
        {
            return new JobAndDensityInfoHolder(job, densityCollectorHolder, iStartingColumnNumber, bFront);
        }
    }
}
