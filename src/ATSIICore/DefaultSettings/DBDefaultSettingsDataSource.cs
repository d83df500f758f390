using System;
using System.Configuration;
using System.Data.SqlClient;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using ATSIICore.TargetTolerance;
using AlraLio.Utility.DB;

namespace ATSIICore.DefaultSettings
{
	/// <summary>
	/// Default settings kept in the database. Each call opens a connection of its own, since the
	/// defaults are read while a job upload holds a transaction on the shared connection.
	/// Settings never stored read as zero tolerances, no tint percents, no gray balance and the
	/// delta E formula left unspecified.
	/// </summary>
	public class DBDefaultSettingsDataSource : IDefaultSettingsDataSource
	{
		private SqlConnection OpenConnection()
		{
			// The connection string comes from the "ATSII" entry of the application configuration;
			// a missing entry throws NullReferenceException here.
			SqlConnection connection = new SqlConnection(ConfigurationManager.ConnectionStrings["ATSII"].ConnectionString);
			connection.Open();
			return connection;
		}

		private string LoadValue(string strName)
		{
			using (SqlConnection connection = OpenConnection())
			{
				SqlCommand cmd = DBDataSourceHelper.CreateAndGetCommand(connection, "sp_DefaultSettingsSelect");
				cmd.Parameters.AddWithValue("@dsName", strName);
				object value = cmd.ExecuteScalar();
				// ExecuteScalar gives null for no row and DBNull for a stored NULL; both read as
				// never stored.
				return value == null || value == DBNull.Value ? null : (string)value;
			}
		}

		private void StoreValue(string strName, string strValue)
		{
			using (SqlConnection connection = OpenConnection())
			{
				DBDataSourceHelper.ExecuteCommand(connection, "sp_DefaultSettingsUpdate",
					new string[] { "@dsName", "@dsValue" }, new string[] { strName, strValue });
			}
		}

		public TarTolData LoadDefaultTargetTolerance(EAttributeType eAttributeType, ColorBar.EPatchType ePatchType)
		{
			using (SqlConnection connection = OpenConnection())
			{
				SqlCommand cmd = DBDataSourceHelper.CreateAndGetCommand(connection, "sp_DefaultTarTolsSelect");
				cmd.Parameters.AddWithValue("@attType", (int)eAttributeType);
				cmd.Parameters.AddWithValue("@ptType", (int)ePatchType);
				using (SqlDataReader reader = cmd.ExecuteReader())
				{
					// Only the first row counts; no row falls through to a default-constructed
					// TarTolData.
					if (reader.Read())
					{
						return new TarTolData(reader.GetDouble(reader.GetOrdinal("ttActionTolerance")),
							reader.GetDouble(reader.GetOrdinal("ttControlTolerance")), reader.GetDouble(reader.GetOrdinal("ttTarget")));
					}
				}
			}
			return new TarTolData();
		}

		public void StoreDefaultTargetTolerance(TarTolData tarTolData, EAttributeType eAttributeType, ColorBar.EPatchType ePatchType)
		{
			using (SqlConnection connection = OpenConnection())
			{
				SqlCommand cmd = DBDataSourceHelper.CreateAndGetCommand(connection, "sp_DefaultTarTolsUpdate");
				cmd.Parameters.AddWithValue("@attType", (int)eAttributeType);
				cmd.Parameters.AddWithValue("@ptType", (int)ePatchType);
				cmd.Parameters.AddWithValue("@ttTarget", tarTolData.Target);
				cmd.Parameters.AddWithValue("@ttActionTolerance", tarTolData.ActionTolerance);
				cmd.Parameters.AddWithValue("@ttControlTolerance", tarTolData.ControlTolerance);
				cmd.ExecuteNonQuery();
			}
		}

		public int GetDefaultPrintContrast()
		{
			string strValue = LoadValue("PrintContrast");
			// Stored as integer text; a malformed value throws FormatException from int.Parse.
			return strValue == null ? 0 : int.Parse(strValue);
		}

		public GrayBalanceTintValues LoadDefaultGrayBalancePercents(EGrayBalanceType eGrayBalanceType)
		{
			// The key is "GrayBalance" plus the enum's number, e.g. "GrayBalance2" for value 2, so
			// renumbering EGrayBalanceType orphans stored values.
			string strValue = LoadValue("GrayBalance" + (int)eGrayBalanceType);
			if (strValue == null)
			{
				return null;
			}
			// The value is base64 text of a BinaryFormatter stream; it reads back only while
			// GrayBalanceTintValues keeps a compatible type identity.
			using (MemoryStream stream = new MemoryStream(Convert.FromBase64String(strValue)))
			{
				return (GrayBalanceTintValues)new BinaryFormatter().Deserialize(stream);
			}
		}

		public void StoreDefaultGrayBalancePercents(GrayBalanceTintValues tGrayBalanceTintValues, EGrayBalanceType eGrayBalanceType)
		{
			using (MemoryStream stream = new MemoryStream())
			{
				new BinaryFormatter().Serialize(stream, tGrayBalanceTintValues);
				StoreValue("GrayBalance" + (int)eGrayBalanceType, Convert.ToBase64String(stream.ToArray()));
			}
		}

		public EDeltaECalculation DefaultDeltaECalculation
		{
			get
			{
				string strValue = LoadValue("DeltaECalculation");
				// Stored as the enum's number, so renumbering EDeltaECalculation changes what
				// stored values mean.
				return strValue == null ? EDeltaECalculation.DELTA_E_NOT_SPECIFIED : (EDeltaECalculation)int.Parse(strValue);
			}
			set
			{
				StoreValue("DeltaECalculation", ((int)value).ToString());
			}
		}

		public int[] LoadDefaultTintPercents()
		{
			string strValue = LoadValue("TintPercents");
			// Missing and empty both give an empty array; "10,20,30" gives {10, 20, 30}.
			return strValue == null || strValue.Length == 0 ? new int[0] : Array.ConvertAll(strValue.Split(','), int.Parse);
		}

		public void StoreDefaultTintPercents(int[] arrPercents)
		{
			// An empty array stores "", which reads back as an empty array; a null array throws
			// ArgumentNullException.
			StoreValue("TintPercents", string.Join(",", Array.ConvertAll(arrPercents, delegate(int i) { return i.ToString(); })));
		}
	}
}
