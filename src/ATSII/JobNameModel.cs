using ATSIICore;
using ATSIICore.JobList;
using GenericGUI;

namespace ATSII
{
    /// <summary>
    /// The names of a project's stored jobs, which a new job's name must not repeat.
    /// </summary>
    public class JobNameModel : IGoodItemNameInfoModel
    {
        private readonly JobListFromDB m_jobList;
        private readonly string m_strProject;

        public JobNameModel(JobListFromDB jobList, string strProject)
        {
            m_jobList = jobList;
            m_strProject = strProject;
        }

        public string GetItemTypeName()
        {
            return "Job";
        }

        public bool IsInvalidItemName(string name)
        {
            // Blank or whitespace-only names are invalid, and so is any name the project's stored
            // jobs already use.
            return name == null || name.Trim().Length == 0 || IsItemInLibrary(name);
        }

        public bool IsItemInLibrary(string name)
        {
            // The project's job names are asked for again on every call and not kept here.
            return GoodItemNameInformationShower.GetIndexOfNameInListOfItems(name,
                new System.Collections.ArrayList(m_jobList.GetJobNamesForProject(m_strProject))) != -1;
        }
    }
}
