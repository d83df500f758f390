using System.Data.SqlClient;

namespace ATSIICore.Profiling
{
    /// <summary>
    /// A store of the profiling environment of each project.
    /// </summary>
    public interface IProfilingEnvironmentDataSource
    {
        void AddProfilingEnvironmentItem(SqlTransaction transaction, int iProjectID, ProfilingEnvironmentItem item);
        ProfilingEnvironmentItem GetProfilingEnvironmentByProjectFID(int iProjectID);
    }
}
