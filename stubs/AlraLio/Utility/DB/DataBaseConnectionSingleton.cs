// Stands in for the maker's AlraLio.Utility.DB.DataBaseConnectionSingleton: the one SqlConnection that all the
// program's database classes share, made from the connection string "ATSII" in the program's App.config.
using System.Configuration;
using System.Data.SqlClient;

namespace AlraLio.Utility.DB
{
    /// <summary>
    /// Holds the program's one database connection.
    /// </summary>
    public static class DataBaseConnectionSingleton
    {
        private static readonly object m_lock = new object();
        private static SqlConnection m_connection;

        /// <summary>
        /// Gets the connection, made on the first call and not opened here: a wrong connection
        /// string fails only when the connection is opened.
        /// </summary>
        public static SqlConnection GetSqlConnection()
        {
            lock (m_lock)
            {
                if (m_connection == null)
                {
                    ConnectionStringSettings settings = ConfigurationManager.ConnectionStrings["ATSII"];
                    m_connection = new SqlConnection(settings != null ? settings.ConnectionString : null);
                }
                return m_connection;
            }
        }
    }
}
