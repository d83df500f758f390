using System;
using System.Data.SqlClient;
using ATSIICore.Targets;

namespace ATSIICore.Jobs
{
    /// <summary>
    /// A stored job's own settings in the program's database (db/jobs.sql): its lock, density-only and polarized
    /// modes, sheet length, the standard type of its sheet sides and the ink keys turned off.
    /// </summary>
    public class DBJobDataSource : IJobDataSource
    {
        /// <summary>
        /// Shared with the caller, who opens and closes it; this class never does.
        /// </summary>
        private readonly SqlConnection m_connection;

        public DBJobDataSource(SqlConnection connection)
        {
            m_connection = connection;
        }

        public void LockJob(IJobInfoDB job)
        {
            // The job must also be an IJobInfo or the cast throws InvalidCastException; no
            // transaction is passed.
            LockJob(((IJobInfo)job).GetJobID(), null);
        }

        public void LockJob(Job job)
        {
            LockJob(job.GetJobID(), null);
        }

        public void LockJob(Job job, SqlTransaction sqlTrans)
        {
            LockJob(job.GetJobID(), sqlTrans);
        }

        /// <summary>
        /// Locks the job for this station; the database refuses a job another station holds.
        /// </summary>
        private void LockJob(int iJobID, SqlTransaction sqlTrans)
        {
            SqlCommand cmd = DBDataSourceHelper.CreateAndGetCommandInATransaction(m_connection, "sp_JobsLock", sqlTrans);
            cmd.Parameters.AddWithValue("@jbID", iJobID);
            // The lock holder is this machine's name, so every session on the same machine counts
            // as the same holder.
            cmd.Parameters.AddWithValue("@jbLockedBy", Environment.MachineName);
            cmd.ExecuteNonQuery();
        }

        public bool GetPolarizedModeForAJob(int iJobID)
        {
            return (bool)SelectJobValue(iJobID, "jbIsPolarized");
        }

        public bool IsJobDensityOnlyJob(int iJobID)
        {
            return (bool)SelectJobValue(iJobID, "jbIsDensityOnly");
        }

        public double GetJobSheetLength(int iJobID)
        {
            return Convert.ToDouble(SelectJobValue(iJobID, "jbSheetLength"));
        }

        private object SelectJobValue(int iJobID, string strColumn)
        {
            // No transaction is attached, so this must not run while a transaction is open on
            // m_connection; SqlClient rejects such a command.
            SqlCommand cmd = DBDataSourceHelper.CreateAndGetCommand(m_connection, "sp_JobsSelect");
            cmd.Parameters.AddWithValue("@jbID", iJobID);
            using (SqlDataReader reader = cmd.ExecuteReader())
            {
                if (!reader.Read())
                {
                    // An unknown ID throws rather than giving a default value.
                    throw new ApplicationException("There is no job with the ID " + iJobID + ".");
                }
                // The column is looked up by name; GetOrdinal throws IndexOutOfRangeException if
                // the procedure does not return it.
                return reader.GetValue(reader.GetOrdinal(strColumn));
            }
        }

        public void SetStandardType(int iSheetSideID, EStandardType standardType, SqlTransaction sqlTrans)
        {
            SqlCommand cmd = DBDataSourceHelper.CreateAndGetCommandInATransaction(m_connection, "sp_SheetSideStandardTypeUpdate", sqlTrans);
            cmd.Parameters.AddWithValue("@ssID", iSheetSideID);
            cmd.Parameters.AddWithValue("@ssStandardType", (int)standardType);
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Stores a row for each ink key that is off (false in keysStatus[ink][zone]), as
        /// sp_InkWellKeysOffStatusPerSheetSideSelect gives them back.
        /// </summary>
        public void AddInkWellKeysOffStatus(SqlTransaction sqlTrans, int sheetSideID, bool[][] keysStatus)
        {
            // keysStatus may be jagged, so each ink's row is walked by its own length.
            for (int i = 0; i < keysStatus.Length; i++)
            {
                for (int j = 0; j < keysStatus[i].Length; j++)
                {
                    if (!keysStatus[i][j])
                    {
                        SqlCommand cmd = DBDataSourceHelper.CreateAndGetCommandInATransaction(m_connection, "sp_InkWellKeysOffStatusInsert", sqlTrans);
                        cmd.Parameters.AddWithValue("@iwksiwssID", sheetSideID);
                        // Stored numbers are 1-based: keysStatus[0][2] false is stored as ink well
                        // 1, zone 3. Only off keys get rows, so all keys on stores nothing.
                        cmd.Parameters.AddWithValue("@iwksiwNumber", i + 1);
                        cmd.Parameters.AddWithValue("@iwkszoNumber", j + 1);
                        cmd.ExecuteNonQuery();
                    }
                }
            }
        }
    }
}
