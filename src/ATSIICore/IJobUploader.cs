using ATSIICore.Jobs;

namespace ATSIICore
{
    /// <summary>
    /// Stores a job, with its inks, paper, colour bars, press and tolerances, where jobs are kept.
    /// </summary>
    public interface IJobUploader
    {
        void Upload(Job job);
    }
}
