using ATSIICore.JobList;

namespace ATSIICore.UI
{
    /// <summary>
    /// What the job chooser shows and what was chosen: the projects that have stored jobs, a project's jobs, and
    /// the chosen job's name and ID.
    /// </summary>
    public class ModelJobChooser
    {
        private readonly JobListFromDB m_jobList;
        private string m_strNameOfProjectSelected;
        private string m_strNameOfJobSelected;
        private int m_iJobID = -1;

        public ModelJobChooser(JobListFromDB jobList)
        {
            m_jobList = jobList;
        }

        public string[] CurrentProjects
        {
            get { return m_jobList.GetProjectNames(); }
        }

        public string[] GetJobNamesForProject(string strProjectName)
        {
            return m_jobList.GetJobNamesForProject(strProjectName);
        }

        public string NameOfProjectSelected
        {
            get { return m_strNameOfProjectSelected; }
            set { m_strNameOfProjectSelected = value; }
        }

        public string NameOfJobSelected
        {
            get { return m_strNameOfJobSelected; }
            set { m_strNameOfJobSelected = value; }
        }

        /// <summary>
        /// The ID of the chosen job, -1 before one is chosen.
        /// </summary>
        public int JobID
        {
            get { return m_iJobID; }
        }

        public void SetJobIDFromJobName(string strProjectName, string strJobName)
        {
            m_iJobID = m_jobList.GetJobIDForJobName(strJobName, strProjectName);
        }
    }
}
