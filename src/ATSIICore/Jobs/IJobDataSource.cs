namespace ATSIICore.Jobs
{
    /// <summary>
    /// The job's own settings where they are stored.
    /// </summary>
    public interface IJobDataSource
    {
        /// <summary>
        /// Locks the job for this station; throws when another station holds it.
        /// </summary>
        void LockJob(IJobInfoDB job);

        bool GetPolarizedModeForAJob(int iJobID);
    }
}
