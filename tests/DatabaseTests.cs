using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using ATSIICore;
using AlraLio.Utility.DB;
using NUnit.Framework;

namespace ATSIITests
{
    /// <summary>
    /// J-DB: the program's database calls, on the connection of DataBaseConnectionSingleton (from the
    /// App.config), through DBDataSourceHelper and the SQL Server stand-in to the procedures in db/DatabaseTest.sql.
    /// </summary>
    [TestFixture]
    public class DatabaseTests
    {
        private SqlConnection m_connection;

        [SetUp]
        public void OpenConnection()
        {
            // As the program's start does.
            m_connection = DataBaseConnectionSingleton.GetSqlConnection();
            // The singleton may hand back a connection already opened by an earlier test, and
            // opening an open SqlConnection throws.
            if (m_connection.State != ConnectionState.Open)
            {
                m_connection.Open();
            }
        }

        [Test]
        public void ProceduresRunThroughTheConnection()
        {
            // A fresh name on each run keeps rows left by earlier runs from matching; it is "T"
            // plus 32 hex digits.
            string strName = "T" + Guid.NewGuid().ToString("N");
            // The second name is for the row inserted inside the committed transaction.
            string strCommitted = strName + "c";
            DBDataSourceHelper.ExecuteCommand(m_connection, "sp_TestNameInsert", new[] { "@tnName", "@tnValue" }, new[] { strName, "42" });
            SqlTransaction trans = m_connection.BeginTransaction();
            // A command on a connection with a pending local transaction must carry that
            // transaction, or SqlClient refuses to run it.
            DBDataSourceHelper.ExecuteCommand(m_connection, trans, "sp_TestNameInsert", new[] { "@tnName", "@tnValue" }, new[] { strCommitted, "7" });
            trans.Commit();

            // The table may still hold names from earlier runs, so only inclusion is checked, not
            // equality.
            ArrayList names = DBDataSourceHelper.ListAllNames(m_connection, "sp_TestNamesSelectAll", "tnName");
            CollectionAssert.IsSubsetOf(new[] { strName, strCommitted }, names);
            // After the commit there is no open transaction, so null is passed.
            Assert.AreEqual(1, DBDataSourceHelper.ExecuteCommandAndGetReturnValue(m_connection, null, "sp_TestNameCount", new[] { "@tnName" }, new[] { strCommitted }));

            // Reflectances as InitReflsParamsToParams and UpdateReflsParamToParams send them.
            double[] dRefls = new double[31];
            for (int i = 0; i < 31; i++)
            {
                // 0.005 to 0.305 in steps of 0.01, for example i = 30 gives 0.305.
                dRefls[i] = 0.01 * i + 0.005;
            }
            SqlCommand cmd = DBDataSourceHelper.CreateAndGetCommand(m_connection, "sp_TestReflsUpdate");
            cmd.Parameters.AddWithValue("@tnName", strName);
            for (int i = 0; i < 31; i++)
            {
                // The parameters run from @codRefls400 to @codRefls700, for example i = 30 gives
                // @codRefls700.
                cmd.Parameters.Add(new SqlParameter("@codRefls" + (400 + 10 * i), SqlDbType.Decimal)).Value = dRefls[i];
            }
            cmd.ExecuteNonQuery();

            using (SqlDataReader reader = DBDataSourceHelper.ExecuteCommandAndGetReader(m_connection, "sp_TestNameSelect", new[] { "@tnName" }, new[] { strName }))
            {
                Assert.IsTrue(reader.Read());
                Assert.AreEqual(strName, reader.GetString(reader.GetOrdinal("tnName")));
                Assert.AreEqual(42, reader.GetInt32(reader.GetOrdinal("tnValue")));
                // The second result set holds one row per reflectance, in order.
                Assert.IsTrue(reader.NextResult());
                for (int i = 0; i < 31; i++)
                {
                    Assert.IsTrue(reader.Read());
                    Assert.AreEqual(400 + 10 * i, reader.GetInt32(0));
                    // The values go through a Decimal parameter, so they are compared within 1e-9,
                    // not exactly.
                    Assert.AreEqual(dRefls[i], reader.GetDouble(1), 1e-9);
                }
                // Exactly 31 rows, no more.
                Assert.IsFalse(reader.Read());
            }
        }

        [Test]
        public void RolledBackTransactionLeavesNoRows()
        {
            string strName = "T" + Guid.NewGuid().ToString("N");
            SqlTransaction trans = m_connection.BeginTransaction();
            DBDataSourceHelper.ExecuteCommand(m_connection, trans, "sp_TestNameInsert", new[] { "@tnName", "@tnValue" }, new[] { strName, "1" });
            // Inside the transaction the count must run on it too, and it sees the row not yet
            // committed.
            Assert.AreEqual(1, DBDataSourceHelper.ExecuteCommandAndGetReturnValue(m_connection, trans, "sp_TestNameCount", new[] { "@tnName" }, new[] { strName }));
            trans.Rollback();

            // After the rollback the row is gone, and the count runs without a transaction.
            Assert.AreEqual(0, DBDataSourceHelper.ExecuteCommandAndGetReturnValue(m_connection, null, "sp_TestNameCount", new[] { "@tnName" }, new[] { strName }));
        }
    }
}
