// Stands in for the maker's AlraLio.Utility.DB.SqlDataReaderHelper: reading helpers for SqlDataReader.
using System;
using System.Data.SqlClient;

namespace AlraLio.Utility.DB
{
    /// <summary>
    /// Reading helpers for SqlDataReader.
    /// </summary>
    public static class SqlDataReaderHelper
    {
        /// <summary>
        /// Moves the reader to its next row, or throws with the given message when there is none.
        /// </summary>
        public static void AttemptToReadData(SqlDataReader reader, string strErrorMessage)
        {
            if (!reader.Read())
            {
                throw new ApplicationException(strErrorMessage);
            }
        }
    }
}
