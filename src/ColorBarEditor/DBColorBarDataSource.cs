using System;
using System.Data.SqlClient;
using ATSIICore;
using ColorBar;

namespace ColorBarEditor
{
	/// <summary>
	/// Colour bar definitions in the database: a bar row (name, type, comments, height, patch width) and one row
	/// per patch. The select procedure gives the bar as its first result set and its patches as the second.
	/// </summary>
	public abstract class DBColorBarDataSource : ColorBarDataSource
	{
		protected SqlConnection m_Connection;

		protected DBColorBarDataSource(SqlConnection connection)
		{
			if (connection == null)
				throw new ArgumentNullException("connection");
			m_Connection = connection;
		}

		protected abstract string GetStoredProcedureType();
		protected abstract SqlDataReader CreateSelectReader(string strColorBarName, EColorBarTier eTier, bool bIsFront);
		protected abstract string GetInsertStoredProcName();
		protected abstract string GetInsertPatchStoredProcName();

		protected virtual void AddInsertParams(SqlCommand cmd, ColorBarDefinition cbd)
		{
			cmd.Parameters.AddWithValue("@cbName", cbd.Name);
			cmd.Parameters.AddWithValue("@cbType", (int)cbd.ColorbarType);
			// A null comment is stored as an empty string.
			cmd.Parameters.AddWithValue("@cbComments", cbd.Comments ?? "");
			// Height is a double here and is stored truncated to a whole number.
			cmd.Parameters.AddWithValue("@cbHeight", (int)cbd.Height);
			cmd.Parameters.AddWithValue("@cbPatchWidth", cbd.PatchWidth);
		}

		public override int StoreColorBarDefinition(ColorBarDefinition colorBarDefinition)
		{
			// The connection must already be open, or BeginTransaction throws.
			SqlTransaction trans = m_Connection.BeginTransaction();
			try
			{
				// The bar and patch rows share one transaction, so a failed patch insert also
				// removes the bar row.
				int iID = StoreColorBarDefinition(colorBarDefinition, trans);
				trans.Commit();
				return iID;
			}
			catch
			{
				trans.Rollback();
				// After the rollback this rethrows with the original stack.
				throw;
			}
		}

		/// <summary>
		/// Stores the bar and its patches; gives back the bar's id.
		/// </summary>
		public int StoreColorBarDefinition(ColorBarDefinition cbd, SqlTransaction trans)
		{
			// The caller owns trans and commits or rolls it back; nothing is committed here.
			if (cbd == null)
				throw new ArgumentNullException("cbd");
			// Commands on a connection with an open local transaction must carry that transaction,
			// or SqlClient refuses to run them.
			SqlCommand cmd = DBDataSourceHelper.CreateAndGetCommandInATransaction(m_Connection, GetInsertStoredProcName(), trans);
			AddInsertParams(cmd, cbd);
			DBDataSourceHelper.AddRetValParamToCommand(cmd);
			cmd.ExecuteNonQuery();
			// The insert procedure reports the new bar id through its return value, and the patch
			// rows refer to that id.
			int iColorBarID = (int)cmd.Parameters["@RetVal"].Value;
			// Patches are inserted in bar order, each with its own command.
			foreach (Patch patch in cbd.GetPatches())
			{
				SqlCommand cmdPatch = DBDataSourceHelper.CreateAndGetCommandInATransaction(m_Connection, GetInsertPatchStoredProcName(), trans);
				TPatchSignature sig = patch.GetTPatchSignature();
				cmdPatch.Parameters.AddWithValue("@cbID", iColorBarID);
				cmdPatch.Parameters.AddWithValue("@paNumber", patch.PatchNumber);
				cmdPatch.Parameters.AddWithValue("@paType", (int)patch.Type);
				cmdPatch.Parameters.AddWithValue("@paInkWell1", sig.IInkWell1);
				cmdPatch.Parameters.AddWithValue("@paInkWell2", sig.IInkWell2);
				cmdPatch.Parameters.AddWithValue("@paInkWell3", sig.IInkWell3);
				cmdPatch.Parameters.AddWithValue("@paTint1", sig.ITintPercent1);
				cmdPatch.Parameters.AddWithValue("@paTint2", sig.ITintPercent2);
				cmdPatch.Parameters.AddWithValue("@paTint3", sig.ITintPercent3);
				cmdPatch.Parameters.AddWithValue("@paWidth", patch.Width);
				cmdPatch.Parameters.AddWithValue("@paHeight", patch.Height);
				cmdPatch.Parameters.AddWithValue("@paEnabled", patch.Enabled);
				cmdPatch.ExecuteNonQuery();
			}
			return iColorBarID;
		}

		/// <summary>
		/// The bar with its patches, or null when there is none.
		/// </summary>
		public override ColorBarDefinition LoadColorBarDefinition(string strName, EColorBarTier eTier, bool bIsFront)
		{
			using (SqlDataReader reader = CreateSelectReader(strName, eTier, bIsFront))
			{
				// No bar row means no such bar, so null is returned.
				if (!reader.Read())
					return null;
				ColorBarDefinition cbd = new ColorBarDefinition(reader.GetString(reader.GetOrdinal("cbName")),
					(EColorbarType)reader.GetInt32(reader.GetOrdinal("cbType")), reader.GetString(reader.GetOrdinal("cbComments")),
					reader.GetInt32(reader.GetOrdinal("cbHeight")), reader.GetInt32(reader.GetOrdinal("cbPatchWidth")),
					new ColorBarSegment(), new TestableApplicationOptions());
				// This moves to the second result set, the patch rows, which are added in the
				// order the procedure returns them.
				reader.NextResult();
				while (reader.Read())
				{
					cbd.AddPatch(Patch.CreatePatch((EPatchType)reader.GetInt32(reader.GetOrdinal("paType")),
						reader.GetInt32(reader.GetOrdinal("paInkWell1")), reader.GetInt32(reader.GetOrdinal("paInkWell2")),
						reader.GetInt32(reader.GetOrdinal("paInkWell3")), reader.GetInt32(reader.GetOrdinal("paTint1")),
						reader.GetInt32(reader.GetOrdinal("paTint2")), reader.GetInt32(reader.GetOrdinal("paTint3")),
						reader.GetDouble(reader.GetOrdinal("paWidth")), reader.GetDouble(reader.GetOrdinal("paHeight")),
						reader.GetBoolean(reader.GetOrdinal("paEnabled")), reader.GetInt32(reader.GetOrdinal("paNumber"))));
				}
				return cbd;
			}
		}

		public override int RenameColorBarDefinition(string strCurrentColorBarName, string strNewColorBarName)
		{
			// With a type of "X", the procedure called is "sp_XColorBarsRename"; it runs without a
			// transaction.
			return DBDataSourceHelper.ExecuteCommandAndGetReturnValue(m_Connection, null, "sp_" + GetStoredProcedureType() + "ColorBarsRename",
				new string[] { "@cbName", "@cbNewName" }, new string[] { strCurrentColorBarName, strNewColorBarName });
		}
	}
}
