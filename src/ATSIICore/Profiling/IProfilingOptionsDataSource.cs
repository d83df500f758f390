using System.Data.SqlClient;

namespace ATSIICore.Profiling
{
    /// <summary>
    /// A store of the profiling options of each project.
    /// </summary>
    public interface IProfilingOptionsDataSource
    {
        void AddProfilingOptionsItem(SqlTransaction transaction, int iProjectID, ProfilingOptionsItem item);
        ProfilingOptionsItem GetProfilingOptionsByProjectFID(int iProjectID);
    }
}
