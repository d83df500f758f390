namespace ATSIICore.Jobs
{
    /// <summary>
    /// The job was locked in the database for this station.
    /// </summary>
    public class JobLock : IJobLock
    {
        public bool IsLocked
        {
            get { return true; }
        }
    }
}
