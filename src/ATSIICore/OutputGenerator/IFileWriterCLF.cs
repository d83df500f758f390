using ATSIICore.Jobs;

namespace ATSIICore.OutputGenerator
{
    /// <summary>
    /// Writes one CLF file from a job and the info holders of its sides.
    /// </summary>
    public interface IFileWriterCLF
    {
        void Write(string strFileName, Job job, JobAndDensityInfoHolder jobAndDensityInfoHolderFront,
            JobAndDensityInfoHolder jobAndDensityInfoHolderBack, bool isContinuousPerfectingEnabled);
    }
}
