/*
 * Reads a named template color library as an array of ColorKeyColorDataItem, pairing each color's
 * name and the library name in a ColorKey with color data extracted under the illuminant/observer
 * and density status given at construction. The one-argument GetFanDeck wraps the two-argument
 * form in a transaction on the same connection, committing on success and rolling back and
 * rethrowing on any failure.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using AlraLio.ColorEnumerations;
using ATSIICore.Targets;
using ColorBar;

namespace ATSIICore.ColorLookUp
{
	/// <summary>
	/// Summary description for DBFanDeckDataSource.
	/// </summary>
	public class DBFanDeckDataSource : IDBFanDeckDataSource, IFanDeckDataSource
	{
		private SqlConnection		m_Connection;
		private EIllumObs			m_eIllumObs;
		private EDensityStatus		m_eDensityStatus;

		internal DBFanDeckDataSource(SqlConnection connection, 
									 EIllumObs		eIllumObs,
									 EDensityStatus eDensityStatus)
		{
			if (connection == null)
				throw new ArgumentNullException("connection");
			// The connection must already be open; it is only stored here, never opened.
			if (connection.State != ConnectionState.Open)
				throw new System.ArgumentException("A connection must be opened first before using the database.");
			m_Connection = connection;
			m_eIllumObs = eIllumObs;
			m_eDensityStatus = eDensityStatus;
		}

		public ColorKeyColorDataItem [] GetFanDeck(string strLibraryName)
		{
			//Most of the code to read the FanDeck is in the GetFanDeck
			//method. This methods is just encapsulating it into a transaction.
			SqlTransaction trans = m_Connection.BeginTransaction();
			ColorKeyColorDataItem[] cdi;
			try
			{
				cdi = GetFanDeck(strLibraryName, trans);
				trans.Commit();
			}
			catch 
			{
				trans.Rollback();
				throw;
			}

			return cdi;
		}

		public ColorKeyColorDataItem [] GetFanDeck(string strLibraryName, SqlTransaction trans)
		{
			SqlDataReader reader = null;
			ArrayList alItems = new ArrayList();
			try
			{
				SqlCommand cmd = DBDataSourceHelper.CreateAndGetCommandInATransaction(m_Connection,
					"sp_TemplateColorDatasSelect",
					trans);
				cmd.Parameters.AddWithValue("@cogrName", strLibraryName);
				reader = cmd.ExecuteReader();
				// Column ordinals are resolved once, before the row loop.
				int iCoName = reader.GetOrdinal("coName");
				int iCotType = reader.GetOrdinal("cotType");

				while (reader.Read())
				{
					// Only rows with cotType 0 become items; all others are read and dropped.
					if (reader.GetInt32(iCotType) == 0)
					{
						alItems.Add(new ColorKeyColorDataItem(new ColorKey(reader.GetString(iCoName), strLibraryName),
															  ColorLibrary.ColorDataSourceUtility.ExtractColorData(reader, m_eIllumObs, m_eDensityStatus)));
					}
				}
			}
			finally
			{
				if (reader != null)
					reader.Close();
			}

			// No matching rows yields an empty array, not null.
			return (ColorKeyColorDataItem[]) alItems.ToArray(typeof(ColorKeyColorDataItem));
		}
	}

}
