namespace ATSIICore.Jobs
{
    /// <summary>
    /// What JobLocker.Lock gives back: a JobLock when the job was locked, a JobNotLocked when it was not.
    /// </summary>
    public interface IJobLock
    {
        /// <summary>
        /// True when the job is locked for this station.
        /// </summary>
        bool IsLocked { get; }
    }
}
