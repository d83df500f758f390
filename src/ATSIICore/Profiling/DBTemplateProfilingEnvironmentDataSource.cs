using System.Data.SqlClient;

namespace ATSIICore.Profiling
{
	/// <summary>
	/// The profiling environment of template projects.
	/// </summary>
	public class DBTemplateProfilingEnvironmentDataSource : DBProfilingDataSource, IProfilingEnvironmentDataSource
	{
		public DBTemplateProfilingEnvironmentDataSource(SqlConnection connection)
			: base(connection)
		{
		}

		protected override string GetStoredProcedureType()
		{
			// This is the only difference from the current variant, which returns an empty string.
			return "Template";
		}

		public void AddProfilingEnvironmentItem(SqlTransaction transaction, int iProjectID, ProfilingEnvironmentItem item)
		{
			AddItem("Environments", transaction, iProjectID, item);
		}

		public ProfilingEnvironmentItem GetProfilingEnvironmentByProjectFID(int iProjectID)
		{
			// Reports only that a stored item exists: the item returned is new and empty, and null
			// means there is none.
			return HasItem("Environments", iProjectID) ? new ProfilingEnvironmentItem() : null;
		}
	}
}
