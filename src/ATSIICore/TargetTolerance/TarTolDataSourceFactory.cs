/*
 * Builds target-tolerance data sources over a SQL connection taken from the shared connection
 * singleton, either for template settings or for one job's current settings.
 */
using AlraLio.Utility.DB;

namespace ATSIICore.TargetTolerance
{
	public class TarTolDataSourceFactory
	{
		protected virtual System.Data.SqlClient.SqlConnection GetConnection()
		{
			return DataBaseConnectionSingleton.GetSqlConnection();
		}

		public virtual DBTarTolDataSource CreateTemplateTarTolDataSource()
		{
			return new DBTemplateTarTolDataSource(GetConnection());
		}

        public virtual DBTarTolDataSource CreateCurrentTarTolDataSource(int iJobID)
        {
            return new DBCurrentTarTolDataSource(GetConnection(), iJobID);
        }
    }
}
