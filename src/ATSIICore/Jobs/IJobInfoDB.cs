namespace ATSIICore.Jobs
{
    /// <summary>
    /// A job as the database knows it, which is what locking a job needs.
    /// </summary>
    public interface IJobInfoDB
    {
    }
}
