using System.Data.SqlClient;

namespace ATSIICore.TargetTolerance
{
	/// <summary>
	/// Targets and tolerances of one job's colours.
	/// </summary>
	public class DBCurrentTarTolDataSource : DBTarTolDataSource
	{
		private int m_iJobID;

		internal DBCurrentTarTolDataSource(SqlConnection connection, int iJobID)
			: base(connection)
		{
			m_iJobID = iJobID;
		}

		protected override string GetStoredProcedureType()
		{
			return "";
		}

		protected override void AddColorParams(SqlParameterCollection parameters)
		{
			// Every call on this source names the job fixed at construction, through @jbID.
			parameters.AddWithValue("@jbID", m_iJobID);
		}
	}
}
