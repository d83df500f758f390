using System.Data.SqlClient;

namespace ATSIICore.Profiling
{
    /// <summary>
    /// A store of profiling targets.
    /// </summary>
    public interface IProfilingTargetDataSource
    {
        int AddProfilingTargetItem(SqlTransaction transaction, ProfilingTargetItem item);
        ProfilingTargetItem GetProfilingTargetByID(SqlTransaction transaction, int iID);
    }
}
