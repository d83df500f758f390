using System;
using System.Data.SqlClient;

namespace ATSIICore.Profiling
{
	/// <summary>
	/// The profiling settings of a project in the database: its environment and options (one row each per
	/// project; the items hold no values of their own) and its target (by id). The procedure names are "sp_" +
	/// the type ("Template" or "" for a job's) + "Profiling" + the table and action.
	/// </summary>
	public abstract class DBProfilingDataSource
	{
		protected SqlConnection m_Connection;

		protected DBProfilingDataSource(SqlConnection connection)
		{
			if (connection == null)
				throw new ArgumentNullException("connection");
			m_Connection = connection;
		}

		protected abstract string GetStoredProcedureType();

		private string ProcName(string strRest)
		{
			return "sp_" + GetStoredProcedureType() + "Profiling" + strRest;
		}

		/// <summary>
		/// Adds a row for the project (nothing for no item).
		/// </summary>
		protected void AddItem(string strTable, SqlTransaction transaction, int iProjectID, object item)
		{
			if (item == null)
				return;
			DBDataSourceHelper.ExecuteCommand(m_Connection, transaction, ProcName(strTable + "Insert"),
				new string[] { "@pjID" }, new string[] { iProjectID.ToString() });
		}

		protected bool HasItem(string strTable, int iProjectID)
		{
			using (SqlDataReader reader = DBDataSourceHelper.ExecuteCommandAndGetReader(m_Connection, ProcName(strTable + "Select"),
				new string[] { "@pjID" }, new string[] { iProjectID.ToString() }))
			{
				return reader.Read();
			}
		}

		/// <summary>
		/// Stores the target and gives back its id.
		/// </summary>
		protected int AddTarget(SqlTransaction transaction, ProfilingTargetItem item)
		{
			return DBDataSourceHelper.ExecuteCommandAndGetReturnValue(m_Connection, transaction, ProcName("TargetsInsert"),
				new string[0], new string[0]);
		}

		/// <summary>
		/// The target of the id, or null.
		/// </summary>
		protected ProfilingTargetItem GetTarget(SqlTransaction transaction, int iID)
		{
			using (SqlDataReader reader = DBDataSourceHelper.ExecuteCommandAndGetReaderInATransaction(m_Connection, transaction,
				ProcName("TargetsSelect"), new string[] { "@ptID" }, new string[] { iID.ToString() }))
			{
				return reader.Read() ? new ProfilingTargetItem(iID) : null;
			}
		}
	}
}
