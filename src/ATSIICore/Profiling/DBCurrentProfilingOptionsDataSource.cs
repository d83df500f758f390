using System.Data.SqlClient;

namespace ATSIICore.Profiling
{
	/// <summary>
	/// The profiling options of a job's projects.
	/// </summary>
	public class DBCurrentProfilingOptionsDataSource : DBProfilingDataSource, IProfilingOptionsDataSource
	{
		public DBCurrentProfilingOptionsDataSource(SqlConnection connection)
			: base(connection)
		{
		}

		protected override string GetStoredProcedureType()
		{
			// This is the only difference from the template variant, which returns "Template".
			return "";
		}

		public void AddProfilingOptionsItem(SqlTransaction transaction, int iProjectID, ProfilingOptionsItem item)
		{
			AddItem("Options", transaction, iProjectID, item);
		}

		public ProfilingOptionsItem GetProfilingOptionsByProjectFID(int iProjectID)
		{
			// Reports only that a stored item exists: the item returned is new and empty, and null
			// means there is none.
			return HasItem("Options", iProjectID) ? new ProfilingOptionsItem() : null;
		}
	}
}
