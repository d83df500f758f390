using System;
using System.Data;
using System.Data.SqlClient;
using AlraLio.Utility.DB;

namespace ATSIICore.Report
{
    /// <summary>
    /// Reads what the sheet report needs of a job side (sp_JobInformationSelect): its polarization
    /// and its delta E formula and weights.
    /// </summary>
    public class DBJobInformationDataSource
    {
        private readonly SqlConnection m_connection;

        /// <summary>
        /// One job side as read.
        /// </summary>
        private class JobInformationRow : IJobInformationRow
        {
            private readonly IDeltaEParameters m_deParams;
            private readonly bool m_bIsPolarized;

            public JobInformationRow(IDeltaEParameters deParams, bool bIsPolarized)
            {
                m_deParams = deParams;
                m_bIsPolarized = bIsPolarized;
            }

            public IDeltaEParameters IDEParams
            {
                get { return m_deParams; }
            }

            public bool IsPolarized
            {
                get { return m_bIsPolarized; }
            }
        }

        public DBJobInformationDataSource(SqlConnection connection)
        {
            // A null connection is rejected here rather than at the first read.
            if (connection == null)
            {
                throw new ArgumentNullException("connection");
            }
            m_connection = connection;
        }

        public IJobInformationRow ReadJobInformationRow(int iJobID, bool bIsFront)
        {
            SqlCommand command = new SqlCommand("sp_JobInformationSelect", m_connection);
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.AddWithValue("@jbID", iJobID);
            // The side is sent as 1 for the front and 0 for the back.
            command.Parameters.AddWithValue("@pssIsFront", Convert.ToInt32(bIsFront));
            // ExecuteReader needs the connection already open. The reader is disposed on return;
            // the connection stays open.
            using (SqlDataReader reader = command.ExecuteReader())
            {
                SqlDataReaderHelper.AttemptToReadData(reader, "Job " + iJobID + " not found.");
                // Weights are taken in pairs: CMC l and c, then CIE94 kL and kC, then CIE2000 kL
                // and kC. A NULL column makes Convert throw.
                DeltaEParameters deParams = new DeltaEParameters(
                    (EDeltaECalculation)Convert.ToInt32(reader["pjDefaultDeltaECalc"]),
                    Convert.ToDouble(reader["pjLDeltaECMC"]), Convert.ToDouble(reader["pjCDeltaECMC"]),
                    Convert.ToDouble(reader["pjKLDeltaECIE94"]), Convert.ToDouble(reader["pjKCDeltaECIE94"]),
                    Convert.ToDouble(reader["pjKLDeltaECIE2000"]), Convert.ToDouble(reader["pjKCDeltaECIE2000"]));
                return new JobInformationRow(deParams, Convert.ToBoolean(reader["jbIsPolarized"]));
            }
        }
    }
}
