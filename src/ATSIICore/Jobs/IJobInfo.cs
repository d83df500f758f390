namespace ATSIICore.Jobs
{
    /// <summary>
    /// The identity of a job. It is an IJobInfoDB, as the job locker takes any job info.
    /// </summary>
    public interface IJobInfo : IJobInfoDB
    {
        int GetJobID();

        /// <summary>
        /// The database IDs of the job's sheet sides: front, then back on a perfecting job.
        /// </summary>
        int[] GetSheetSideIDs();
    }
}
