/*
 * Builds SheetsTracker instances over the connection from DataBaseConnectionSingleton;
 * GetConnection is virtual, so a subclass can supply another connection.
 */
using System.Data.SqlClient;
using AlraLio.Utility.DB;

namespace ATSIICore.Sheets
{
    public class SheetsTrackerFactory
    {
        public SheetsTrackerFactory()
        {
        }

        protected virtual SqlConnection GetConnection()
        {
            return DataBaseConnectionSingleton.GetSqlConnection();
        }

        public virtual SheetsTracker CreateSheetsTracker(SheetsDataSourceFactory sheetsDataSourceFactory)
        {
            return new SheetsTracker(GetConnection(), sheetsDataSourceFactory);
        }
    }
}
