using System;
using GenericGUI;

namespace ATSIICore.Jobs
{
    /// <summary>
    /// Locks a job through its data source and tells the user when that fails.
    /// </summary>
    public class JobLocker
    {
        private readonly IJobDataSource m_jobDataSource;
        private readonly ShowerWaitDialog m_shower;

        public JobLocker(IJobDataSource jobDataSource, ShowerWaitDialog shower)
        {
            m_jobDataSource = jobDataSource;
            m_shower = shower;
        }

        public IJobLock Lock(IJobInfoDB job)
        {
            return Lock(job, true);
        }

        /// <summary>
        /// Locks the job when bLock is set; a failed lock is shown to the user and gives a JobNotLocked.
        /// </summary>
        public IJobLock Lock(IJobInfoDB job, bool bLock)
        {
            if (!bLock)
            {
                return new JobNotLocked();
            }
            try
            {
                m_jobDataSource.LockJob(job);
                return new JobLock();
            }
            catch (Exception ex)
            {
                m_shower.PopupErrorMessageBox(ex);
                return new JobNotLocked();
            }
        }
    }
}
