using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Text;


namespace ATSIICore
{
	/// <summary>
	/// Helper for the various parts of ATSII that access the database (via SqlClient)
	/// </summary>
	public class DBDataSourceHelper
	{
		protected DBDataSourceHelper()
		{

		}

		/// <summary>
		/// Lists job/batch/recipie names with the given stored procedure
		/// </summary>
		/// <param name="strStoredProcedureName">strStoredProcedureName</param>
		/// <returns>ArrayList of string of job names for a given job type</returns>
		public static ArrayList ListAllNames(SqlConnection connection, String strStoredProcedureName, String strColumnName)
		{
            // The command is never disposed; only the reader is closed.
            SqlCommand cmd = CreateAndGetCommand(connection, strStoredProcedureName);
			SqlDataReader reader = null;
			ArrayList listAllJobNames = new ArrayList();
			try
			{
				reader = cmd.ExecuteReader();
				while(reader.Read())
				{
					// The cast throws on a DBNull value in the column, so the procedure must not
					// return NULL names.
					string strJobName = (string)reader.GetValue(reader.GetOrdinal(strColumnName));
					listAllJobNames.Add(strJobName.Trim());
				}
			}
			finally
			{
                if (reader != null)
                {
				    reader.Close();
                }
			}
			return listAllJobNames;
		}

        /// <summary>
        /// Executes a database query with the given connection/procedure name/params and colm names 
        /// </summary>
        /// <param name="strStoredProcedureName">strStoredProcedureName</param>
        /// <returns>Reader over the query results</returns>
        public static SqlDataReader ExecuteCommandAndGetReader(SqlConnection connection, String strStoredProcedureName, String[] strColumnName, String[] strArgument)
        {
            SqlCommand cmd = CreateCommand(connection, strStoredProcedureName, strColumnName, strArgument);

            // The caller owns the returned reader and must close it before reusing the connection.
            return cmd.ExecuteReader();
        }

        /// <summary>
        /// Executes a database query with the given connection/procedure name/params and colm names 
        /// </summary>
        /// <param name="strStoredProcedureName">strStoredProcedureName</param>
        /// <returns>Reader over the query results</returns>
        public static SqlDataReader ExecuteCommandAndGetReaderInATransaction(SqlConnection connection, SqlTransaction trans, String strStoredProcedureName,
            String[] strColumnName, String[] strArgument)
        {
            SqlCommand cmd = CreateCommand(connection, strStoredProcedureName, strColumnName, strArgument);

            // When the connection has an open transaction, SqlClient requires the command to be
            // enlisted in it, or execution throws.
            cmd.Transaction = trans;

            return cmd.ExecuteReader();
        }

        /// <summary>
        /// Overloaded version that doesnt use any params for executing a database query 
        /// with the given connection/procedure name/params and colm names 
        /// </summary>
        /// <param name="strStoredProcedureName">strStoredProcedureName</param>
        /// <returns>Reader over the query results</returns>
        public static SqlDataReader ExecuteCommandAndGetReader(SqlConnection connection, String strStoredProcedureName)
        {
            // With empty arrays, no parameters are added and the length check passes.
            return DBDataSourceHelper.ExecuteCommandAndGetReader(connection, strStoredProcedureName, new String[] { }, new String[] { });
        }



        /// <summary>
        /// Executes a database query with the given connection/procedure name/ params and colm names 
        /// </summary>
        /// <param name="strStoredProcedureName">strStoredProcedureName</param>
        public static void ExecuteCommand(SqlConnection connection, String strStoredProcedureName, String[] strColumnName, String[] strArgument)
        {
            SqlCommand cmd = CreateCommand(connection, strStoredProcedureName, strColumnName, strArgument);

            cmd.ExecuteNonQuery();
        }


        /// <summary>
        /// Executes a database query with the given connection/procedure name/ params and colm names 
        /// </summary>
        /// <param name="strStoredProcedureName">strStoredProcedureName</param>
        public static void ExecuteCommand(SqlConnection connection, SqlTransaction trans, String strStoredProcedureName,
            String[] strColumnName, String[] strArgument)
        {
            SqlCommand cmd = CreateCommand(connection, strStoredProcedureName, strColumnName, strArgument);

            cmd.Transaction = trans;

            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Executes a database query with the given connection/procedure name/ params and colm names 
        /// </summary>
        /// <param name="strStoredProcedureName">strStoredProcedureName</param>
        public static void ExecuteCommand(SqlConnection connection, SqlTransaction trans, String strStoredProcedureName,
            String[] strColumnName, String[] strArgument, int iCommandTimeout)
        {
            SqlCommand cmd = CreateCommand(connection, strStoredProcedureName, strColumnName, strArgument, iCommandTimeout);

            cmd.Transaction = trans;

            cmd.ExecuteNonQuery();
        }


        /// <summary>
        /// Executes a database query with the given connection/procedure name/ params and colm names 
        /// </summary>
        /// <param name="strStoredProcedureName">strStoredProcedureName</param>
        public static int ExecuteCommandAndGetReturnValue(SqlConnection connection, SqlTransaction trans, String strStoredProcedureName,
            String[] strColumnName, String[] strArgument)
        {
            SqlCommand cmd = CreateCommand(connection, strStoredProcedureName, strColumnName, strArgument);

            cmd.Transaction = trans;

            // The return-value parameter must be added before execution so SQL Server can fill it.
            AddRetValParamToCommand(cmd);

            cmd.ExecuteNonQuery();

            // The unboxing cast assumes the procedure returned a value; a DBNull here would throw
            // InvalidCastException.
            return (int)cmd.Parameters["@RetVal"].Value;
        }




        /// <summary>
        /// Creates a command object with the given settings. ex. connection, sp name, argument and column name
        /// </summary>
        /// <param name="connection">connection</param>
        /// <param name="strStoredProcedureName">name of the SP</param>
        /// <param name="strColumnName">Representing column</param>
        /// <param name="strArgument">For the column</param>
        /// <returns></returns>
        protected static SqlCommand CreateCommand(SqlConnection connection, String strStoredProcedureName, String[] strColumnName, String[] strArgument,
            int iCommandTimeout)
        {
            SqlCommand cmd = CreateCommand(connection, strStoredProcedureName, strColumnName, strArgument);
            cmd.CommandTimeout = iCommandTimeout;

            return cmd;
        }

        /// <summary>
        /// Creates a command object with the given settings. ex. connection, sp name, argument and column name
        /// </summary>
        /// <param name="connection">connection</param>
        /// <param name="strStoredProcedureName">name of the SP</param>
        /// <param name="strColumnName">Representing column</param>
        /// <param name="strArgument">For the column</param>
        /// <returns></returns>
        protected static SqlCommand CreateCommand(SqlConnection connection, String strStoredProcedureName, String[] strColumnName, String[] strArgument)
        {
            SqlCommand cmd = CreateAndGetCommand(connection, strStoredProcedureName);

            // The column and argument arrays are paired by index, so their lengths must match; a
            // null array throws NullReferenceException first.
            if (strColumnName.Length != strArgument.Length)
            {
                throw new ArgumentException("Cannot have a different number of column and arguments");
            }

            for (int i = 0; i < strArgument.Length; i++)
            {
                // Each argument is sent as a string parameter, leaving any conversion to the
                // server.
                cmd.Parameters.Add(new SqlParameter(strColumnName[i], strArgument[i]));
            }

            return cmd;
        }

        /// <summary>
        /// Creates and retruns a command object from a connection and the given Stored Procedure name
        /// </summary>
        /// <param name="connection">connection</param>
        /// <param name="strStoredProcedureName">name of the SP name to call</param>
        /// <returns>initialized Command</returns>
        public static SqlCommand CreateAndGetCommand(SqlConnection connection, String strStoredProcedureName)
        {
            // 30 seconds matches the SqlCommand default timeout.
            return CreateAndGetCommand(connection, strStoredProcedureName, 30);
        }

        /// <summary>
        /// Creates and retruns a command object from a connection and the given Stored Procedure name
        /// </summary>
        /// <param name="connection">connection</param>
        /// <param name="strStoredProcedureName">name of the SP name to call</param>
        /// <returns>initialized Command</returns>
        public static SqlCommand CreateAndGetCommand(SqlConnection connection, String strStoredProcedureName, int iCommandTimeout)
        {
            SqlCommand cmd = connection.CreateCommand();
            cmd.CommandTimeout = iCommandTimeout;
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = strStoredProcedureName;
            return cmd;
        }


        /// <summary>
        /// Creates and retruns a command object from a connection and the given Stored Procedure name
        /// </summary>
        /// <param name="connection">connection</param>
        /// <param name="strStoredProcedureName">name of the SP name to call</param>
        /// <returns>initialized Command</returns>
        public static SqlCommand CreateAndGetCommandInATransaction(SqlConnection connection, String strStoredProcedureName,
            SqlTransaction sqlTrans)
        {
            // 30 seconds timeout is default for an SqlConnection, so dont pass one
            return CreateAndGetCommandInATransaction(connection, strStoredProcedureName, sqlTrans, 30);
        }


        /// <summary>
        /// Creates and retruns a command object from a connection and the given Stored Procedure name
        /// </summary>
        /// <param name="connection">connection</param>
        /// <param name="strStoredProcedureName">name of the SP name to call</param>
        /// <returns>initialized Command</returns>
        public static SqlCommand CreateAndGetCommandInATransaction(SqlConnection connection, String strStoredProcedureName,
            SqlTransaction sqlTrans, int iCommandTimeout)
        {
            SqlCommand cmd = CreateAndGetCommand(connection, strStoredProcedureName, iCommandTimeout);
            cmd.Transaction = sqlTrans;
            return cmd;
        }

        /// <summary>
        /// Adds a RetVal param to a SqlCommand object
        /// </summary>
        /// <param name="cmd"></param>
        public static void AddRetValParamToCommand(SqlCommand cmd)
        {
            DBDataSourceHelper.AddRetValParamToParams(cmd.Parameters);
        }

        /// <summary>
        /// Adds a RetVal param to a parameter collection
        /// </summary>
        /// <param name="parameters"></param>
        public static void AddRetValParamToParams(SqlParameterCollection parameters)
        {
            // The ReturnValue direction makes SQL Server put the procedure's RETURN code here; the
            // name is only used to look it up.
            SqlParameter paramRetVal = new SqlParameter("@RetVal", System.DBNull.Value);
            paramRetVal.Direction = ParameterDirection.ReturnValue;

            parameters.Add(paramRetVal);
        }

        /// <summary>
        /// Adds a Job Name param to a SqlCommand object
        /// </summary>
        /// <param name="cmd"></param>
        public static void AddJobNameParamToCommand(SqlCommand cmd, string strJobName)
        {
            SqlParameter param = new SqlParameter("@jbName", strJobName);

            cmd.Parameters.Add(param);
        }

        /// <summary>
        /// Adds one reflectance param per wavelength (400 to 700 nm) to a parameter collection
        /// </summary>
        /// <param name="parameters"></param>
        /// <param name="dRefls"></param>
        /// <param name="actualFilterType"></param>
        public static void AddReflsParamToParams(SqlParameterCollection parameters, double[] dRefls, Handheld.ActualFilterType actualFilterType)
        {
            if (dRefls != null)
            {
                // A null array is allowed and sends all 31 parameters as NULL; any other length
                // than 31 is rejected.
                if (dRefls.Length != 31)
                {
                    throw new ArgumentException("Invalid number of reflectance values.");
                }
            }

            for (int i = 0; i < 31; i++)
            {
                // 31 steps of 10 nm cover 400 to 700 nm, e.g. i = 30 with POLARIZED gives
                // @codPolRefls700.
                string colname = string.Format("@cod{0}Refls{1}", GetColumnPrefixFromActualFilterType(actualFilterType), 400 + 10 * i);
                if (dRefls != null)
                {
                    parameters.Add(new SqlParameter(colname, dRefls[i]));
                }
                else
                {
                    parameters.Add(new SqlParameter(colname, System.DBNull.Value));
                }
            }
        }

        /// <summary>
        /// Returns the column name prefix used for the given filter type
        /// </summary>
        /// <param name="actualFilterType"></param>
        /// <returns></returns>
        public static string GetColumnPrefixFromActualFilterType(Handheld.ActualFilterType actualFilterType)
        {
            switch (actualFilterType)
            {
                case Handheld.ActualFilterType.NONE:
                    // NONE gives names without a prefix, such as @codRefls400, which match those
                    // from InitReflsParamsToParams.
                    return String.Empty;
                case Handheld.ActualFilterType.POLARIZED:
                    return "Pol";
                case Handheld.ActualFilterType.D65:
                    return "D65";
                default:
                    throw new ApplicationException("Invalid actual filter type specified.");
            }
        }


        /// <summary>
        /// Adds empty decimal reflectance params to a parameter collection
        /// </summary>
        /// <param name="parameters"></param>
        public static void InitReflsParamsToParams(SqlParameterCollection parameters)
        {
            for (int i = 0; i < 31; i++)
            {
                // Only the type is set here, so the values stay unset until
                // UpdateReflsParamToParams fills them.
                parameters.Add(new SqlParameter("@codRefls" + (400 + 10 * i), SqlDbType.Decimal));
            }
        }


        /// <summary>
        /// Sets the values of the reflectance params, or DBNull when no values are given
        /// </summary>
        /// <param name="parameters"></param>
        /// <param name="dRefls"></param>
        public static void UpdateReflsParamToParams(SqlParameterCollection parameters, double[] dRefls)
        {
            if (parameters == null)
            {
                throw new ArgumentNullException("parameters");
            }
            if (dRefls != null)
            {
                if (dRefls.Length != 31)
                {
                    throw new ArgumentException("Invalid number of reflectance values.");
                }

                // Indexing an empty collection throws before this null test can take effect.
                if (parameters[0] == null)
                {
                    throw new ArgumentNullException("parameters");
                }

                for (int i = 0; i < 31; i++)
                {
                    int nWavelength = 400 + 10 * i;
                    string parameterName = "@codRefls" + nWavelength.ToString();
                    // Values are matched by name, so other parameters may come first in the
                    // collection.
                    parameters[parameterName].Value = dRefls[i];
                }
            }
            else
            {
                for (int i = 0; i < 31; i++)
                {
                    // This null branch matches by position, so it assumes the 31 reflectance
                    // parameters are the first 31 in the collection.
                    parameters[i].Value = System.DBNull.Value;
                }
            }
        }


        /// <summary>
        /// Used for debug purpose
        /// </summary>
        /// <param name="sqlCommand"></param>
        /// <returns></returns>
        internal static string GetFinalCommandText(SqlCommand sqlCommand)
        {
            CommandType cmdType = sqlCommand.CommandType;
            if (cmdType == CommandType.StoredProcedure)
            {
                StringBuilder bf = new StringBuilder();
                bf.AppendFormat("EXEC {0} ", sqlCommand.CommandText);
                for (int i = 0; i < sqlCommand.Parameters.Count; i++)
                {
                    if (i > 0)
                    {
                        bf.Append(", ");
                    }
                    // A parameter whose Value is null, rather than DBNull, throws
                    // NullReferenceException here.
                    if (sqlCommand.Parameters[i].Value.Equals(DBNull.Value))
                    {
                        bf.AppendFormat("{0} = NULL", sqlCommand.Parameters[i].ParameterName);
                    }
                    else
                    {
                        switch (sqlCommand.Parameters[i].SqlDbType)
                        {
                            case SqlDbType.Char:
                            case SqlDbType.NChar:
                            case SqlDbType.NText:
                            case SqlDbType.NVarChar:
                            case SqlDbType.Text:
                            case SqlDbType.VarChar:
                                bf.AppendFormat("{0} = '{1}'", sqlCommand.Parameters[i].ParameterName, sqlCommand.Parameters[i].Value);
                                break;
                            case SqlDbType.Int:
                                // The cast throws if the value is boxed as any type other than
                                // int.
                                bf.AppendFormat("{0} = {1}", sqlCommand.Parameters[i].ParameterName, (int)sqlCommand.Parameters[i].Value);
                                break;
                            default:
                                bf.AppendFormat("{0} = {1}", sqlCommand.Parameters[i].ParameterName, sqlCommand.Parameters[i].Value);
                                break;
                        }
                    }
                }
                string strRetVal = bf.ToString();
                return strRetVal;
            }
            else
            {
                return sqlCommand.CommandText;
            }
        }
	}
}
