using System;
using System.Collections;
using System.Data.SqlClient;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using ATSIICore;
using PressInterface;

namespace PressLibrary.Data
{
	/// <summary>
	/// Presses in the database, by name: the template presses (no job), or the press of one job. A press is kept
	/// whole, serialized, in one row.
	/// </summary>
	public class DBPressDataSource : PressDataSource
	{
		private SqlConnection m_Connection;
		private object m_jobID;

		/// <summary>
		/// iJobID -1: the template presses.
		/// </summary>
		internal DBPressDataSource(SqlConnection connection, int iJobID)
		{
			if (connection == null)
				throw new ArgumentNullException("connection");
			m_Connection = connection;
			m_jobID = iJobID == -1 ? (object)DBNull.Value : iJobID;
		}

		private SqlCommand CreateCommand(string strProcedure, SqlTransaction trans)
		{
			SqlCommand cmd = DBDataSourceHelper.CreateAndGetCommandInATransaction(m_Connection, strProcedure, trans);
			cmd.Parameters.AddWithValue("@jbID", m_jobID);
			return cmd;
		}

		public override ArrayList ListPressNames()
		{
			ArrayList names = new ArrayList();
			using (SqlDataReader reader = CreateCommand("sp_PressesSelectAll", null).ExecuteReader())
			{
				while (reader.Read())
					names.Add(reader.GetString(reader.GetOrdinal("psName")));
			}
			return names;
		}

		public override int RenamePress(string strCurrentName, string strNewName)
		{
			Press press = LoadPress(strCurrentName);
			press.SetPressName(strNewName);
			SqlCommand cmd = CreateCommand("sp_PressesRename", null);
			cmd.Parameters.AddWithValue("@psName", strCurrentName);
			cmd.Parameters.AddWithValue("@psNewName", strNewName);
			cmd.Parameters.AddWithValue("@psData", Serialize(press));
			DBDataSourceHelper.AddRetValParamToCommand(cmd);
			cmd.ExecuteNonQuery();
			return (int)cmd.Parameters["@RetVal"].Value;
		}

		/// <summary>
		/// A press can be removed while no job keeps a press of its name.
		/// </summary>
		public override bool CanRemovePress(string strName)
		{
			SqlCommand cmd = CreateCommand("sp_PressesLinked", null);
			cmd.Parameters.AddWithValue("@psName", strName);
			DBDataSourceHelper.AddRetValParamToCommand(cmd);
			cmd.ExecuteNonQuery();
			return (int)cmd.Parameters["@RetVal"].Value == 0;
		}

		/// <summary>
		/// The press, or null when there is none of that name.
		/// </summary>
		public override Press LoadPress(string strName)
		{
			SqlCommand cmd = CreateCommand("sp_PressesSelect", null);
			cmd.Parameters.AddWithValue("@psName", strName);
			string strData = null;
			using (SqlDataReader reader = cmd.ExecuteReader())
			{
				if (reader.Read())
					strData = reader.GetString(reader.GetOrdinal("psData"));
			}
			if (strData == null)
				return null;
			using (MemoryStream stream = new MemoryStream(Convert.FromBase64String(strData)))
			{
				return (Press)new BinaryFormatter().Deserialize(stream);
			}
		}

		public override void RemovePress(string strName)
		{
			SqlCommand cmd = CreateCommand("sp_PressesDelete", null);
			cmd.Parameters.AddWithValue("@psName", strName);
			cmd.ExecuteNonQuery();
		}

		public override int StorePress(Press press)
		{
			return StorePress(press, null);
		}

		/// <summary>
		/// Stores the press in place of one of its name and gives back its id.
		/// </summary>
		public int StorePress(Press press, SqlTransaction trans)
		{
			if (press == null)
				throw new ArgumentNullException("press");
			SqlCommand cmd = CreateCommand("sp_PressesInsert", trans);
			cmd.Parameters.AddWithValue("@psName", press.GetPressName());
			cmd.Parameters.AddWithValue("@psData", Serialize(press));
			DBDataSourceHelper.AddRetValParamToCommand(cmd);
			cmd.ExecuteNonQuery();
			return (int)cmd.Parameters["@RetVal"].Value;
		}

		private static string Serialize(Press press)
		{
			using (MemoryStream stream = new MemoryStream())
			{
				new BinaryFormatter().Serialize(stream, press);
				return Convert.ToBase64String(stream.ToArray());
			}
		}
	}
}
