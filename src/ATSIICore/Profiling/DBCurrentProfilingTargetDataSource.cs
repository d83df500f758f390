using System.Data.SqlClient;

namespace ATSIICore.Profiling
{
	/// <summary>
	/// The profiling targets of a job's projects, by id.
	/// </summary>
	public class DBCurrentProfilingTargetDataSource : DBProfilingDataSource, IProfilingTargetDataSource
	{
		public DBCurrentProfilingTargetDataSource(SqlConnection connection)
			: base(connection)
		{
		}

		protected override string GetStoredProcedureType()
		{
			// This is the only difference from the template variant, which returns "Template".
			return "";
		}

		/// <summary>
		/// These are explicit implementations, so they can be called only through
		/// IProfilingTargetDataSource.
		/// </summary>
		int IProfilingTargetDataSource.AddProfilingTargetItem(SqlTransaction transaction, ProfilingTargetItem item)
		{
			return AddTarget(transaction, item);
		}

		ProfilingTargetItem IProfilingTargetDataSource.GetProfilingTargetByID(SqlTransaction transaction, int iID)
		{
			return GetTarget(transaction, iID);
		}
	}
}
