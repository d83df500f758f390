using System;
using System.Collections;
using System.Data.SqlClient;

namespace ATSIICore.JobList
{
    /// <summary>
    /// The stored jobs by project: the project names that have jobs, a project's job names, and a job's ID.
    /// </summary>
    public class JobListFromDB
    {
        private readonly SqlConnection m_connection;

        public JobListFromDB(SqlConnection connection)
        {
            m_connection = connection;
        }

        public string[] GetProjectNames()
        {
            ArrayList names = DBDataSourceHelper.ListAllNames(m_connection, "sp_JobProjectNamesSelect", "pjName");
            return (string[])names.ToArray(typeof(string));
        }

        public string[] GetJobNamesForProject(string strProjectName)
        {
            ArrayList names = new ArrayList();
            using (SqlDataReader reader = DBDataSourceHelper.ExecuteCommandAndGetReader(m_connection, "sp_JobNamesSelectForProject",
                new string[] { "@pjName" }, new string[] { strProjectName }))
            {
                while (reader.Read())
                {
                    names.Add(reader.GetString(reader.GetOrdinal("jbName")));
                }
            }
            return (string[])names.ToArray(typeof(string));
        }

        /// <summary>
        /// The ID of the job of that name in that project; throws when there is none.
        /// </summary>
        public int GetJobIDForJobName(string jobName, string projectName)
        {
            SqlCommand command = DBDataSourceHelper.CreateAndGetCommand(m_connection, "sp_JobIDSelect");
            command.Parameters.AddWithValue("@jbName", jobName);
            command.Parameters.AddWithValue("@pjName", projectName);
            object result = command.ExecuteScalar();
            if (result == null || result is DBNull)
            {
                throw new ApplicationException("There is no job " + jobName + " in the project " + projectName + ".");
            }
            return Convert.ToInt32(result);
        }
    }
}
