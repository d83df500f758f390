namespace ATSIICore.Jobs
{
    /// <summary>
    /// The job was not locked: locking was not asked for, or the database refused it.
    /// </summary>
    public class JobNotLocked : IJobLock
    {
        public bool IsLocked
        {
            get { return false; }
        }
    }
}
