using System.Data.SqlClient;

namespace ATSIICore.Profiling
{
	/// <summary>
	/// The profiling targets of template projects, by id.
	/// </summary>
	public class DBTemplateProfilingTargetDataSource : DBProfilingDataSource, IProfilingTargetDataSource
	{
		public DBTemplateProfilingTargetDataSource(SqlConnection connection)
			: base(connection)
		{
		}

		protected override string GetStoredProcedureType()
		{
			// This is the only difference from the current variant, which returns an empty string.
			return "Template";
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
