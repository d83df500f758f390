/*
 * Creates fan deck data sources bound to the shared connection from DataBaseConnectionSingleton,
 * which must already be open or DBFanDeckDataSource throws. GetConnection is virtual so a subclass
 * can supply another connection, and CreateIFanDeckDataSource delegates to
 * CreateIDBFanDeckDataSource, so overriding the latter changes both.
 */
using AlraLio.ColorEnumerations;
using ATSIICore.Targets;
using ColorBar;
using System.Data.SqlClient;

namespace ATSIICore.ColorLookUp
{
	/// <summary>
	/// Summary description for FanDeckDataSourceFactory.
	/// </summary>
	public class FanDeckDataSourceFactory
	{
		public FanDeckDataSourceFactory()
		{
		}

		protected virtual SqlConnection GetConnection()
		{
			return AlraLio.Utility.DB.DataBaseConnectionSingleton.GetSqlConnection();
		}

		public virtual IDBFanDeckDataSource CreateIDBFanDeckDataSource(EIllumObs eIllumObs,
																	   EDensityStatus eDensityStatus)
		{
			return new DBFanDeckDataSource(GetConnection(),
										   eIllumObs,
										   eDensityStatus);
		}

		/// <summary>
		/// For BC
		/// </summary>
		public virtual IFanDeckDataSource CreateIFanDeckDataSource(EIllumObs eIllumObs,
																   EDensityStatus eDensityStatus)
		{
			return CreateIDBFanDeckDataSource(eIllumObs, eDensityStatus);
		}
	}
}
