using System;
using System.Data.SqlClient;
using AlraLio.ColorEnumerations;

namespace ATSIICore.TargetTolerance
{
	/// <summary>
	/// Targets and tolerances in the database, one row per colour and attribute type. The procedure names are
	/// "sp_" + GetStoredProcedureType() + "TarTols" + the action.
	/// </summary>
	public abstract class DBTarTolDataSource
	{
		protected SqlConnection m_Connection;

		protected DBTarTolDataSource(SqlConnection connection)
		{
			if (connection == null)
				throw new ArgumentNullException("connection");
			m_Connection = connection;
		}

		protected abstract string GetStoredProcedureType();

		/// <summary>
		/// The parameters that pick the colour out of the library (the job adds its id).
		/// </summary>
		protected virtual void AddColorParams(SqlParameterCollection parameters)
		{
		}

		private SqlCommand CreateCommand(string strAction, SqlTransaction trans)
		{
			SqlCommand cmd = DBDataSourceHelper.CreateAndGetCommandInATransaction(m_Connection, "sp_" + GetStoredProcedureType() + "TarTols" + strAction, trans);
			AddColorParams(cmd.Parameters);
			return cmd;
		}

		public TarTolData LoadTarTolData(string strColorName, string strColorGroupName, EAttributeType eAttributeType, SqlTransaction trans)
		{
			return LoadTarTolData(strColorName, strColorGroupName, eAttributeType, trans, false);
		}

		/// <summary>
		/// The colour's target and tolerances for the attribute; when there are none, null if they may be missing,
		/// else an ApplicationException.
		/// </summary>
		public TarTolData LoadTarTolData(string strColorName, string strColorGroupName, EAttributeType eAttributeType, SqlTransaction trans, bool bMayBeMissing)
		{
			SqlCommand cmd = CreateCommand("Select", trans);
			cmd.Parameters.AddWithValue("@coName", strColorName);
			cmd.Parameters.AddWithValue("@cogrName", strColorGroupName);
			cmd.Parameters.AddWithValue("@attType", (int)eAttributeType);
			using (SqlDataReader reader = cmd.ExecuteReader())
			{
				if (reader.Read())
				{
					return new TarTolData(reader.GetDouble(reader.GetOrdinal("ttActionTolerance")),
						reader.GetDouble(reader.GetOrdinal("ttControlTolerance")), reader.GetDouble(reader.GetOrdinal("ttTarget")));
				}
			}
			if (bMayBeMissing)
				return null;
			throw new ApplicationException(string.Format("No target and tolerances [{0}] for colour [{1}] in [{2}].", eAttributeType, strColorName, strColorGroupName));
		}

		public void RemoveTarTolData(string strColorName, string strColorGroupName, SqlTransaction trans)
		{
			SqlCommand cmd = CreateCommand("Remove", trans);
			cmd.Parameters.AddWithValue("@coName", strColorName);
			cmd.Parameters.AddWithValue("@cogrName", strColorGroupName);
			cmd.ExecuteNonQuery();
		}

		public void StoreTarTolData(TarTolData ttd, int iColorID, EAttributeType eAttributeType, SqlTransaction trans)
		{
			Store(ttd, iColorID, null, null, eAttributeType, trans);
		}

		public void StoreTarTolData(TarTolData ttd, string strColorName, string strColorGroupName, EAttributeType eAttributeType, SqlTransaction trans)
		{
			Store(ttd, -1, strColorName, strColorGroupName, eAttributeType, trans);
		}

		/// <summary>
		/// The colour is given by its id, or by name and group when the id is -1.
		/// </summary>
		private void Store(TarTolData ttd, int iColorID, string strColorName, string strColorGroupName, EAttributeType eAttributeType, SqlTransaction trans)
		{
			if (ttd == null)
				throw new ArgumentNullException("ttd");
			SqlCommand cmd = CreateCommand("Insert", trans);
			cmd.Parameters.AddWithValue("@coID", iColorID);
			cmd.Parameters.AddWithValue("@coName", (object)strColorName ?? DBNull.Value);
			cmd.Parameters.AddWithValue("@cogrName", (object)strColorGroupName ?? DBNull.Value);
			cmd.Parameters.AddWithValue("@attType", (int)eAttributeType);
			cmd.Parameters.AddWithValue("@ttTarget", ttd.Target);
			cmd.Parameters.AddWithValue("@ttActionTolerance", ttd.ActionTolerance);
			cmd.Parameters.AddWithValue("@ttControlTolerance", ttd.ControlTolerance);
			cmd.ExecuteNonQuery();
		}
	}
}
