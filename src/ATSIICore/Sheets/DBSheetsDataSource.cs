/*
 * Reads and writes printed-sheet measurement data in SQL Server through stored procedures on one
 * shared SqlConnection. It covers sheet rows with their states, numbers and memos, per-zone
 * measured patches with their color data, zone averages, and the OK sheet of each sheet side. Many
 * public operations come in pairs: one takes the caller's SqlTransaction so several steps can
 * commit together, and the other begins its own transaction, commits on success, and rolls back
 * and rethrows on any exception. Sheet inserts fan out in a fixed order: the sheet row, then for
 * each zone a zone row, then color-data and measured-patch rows for each patch, then zone-average
 * rows, with each child using the ID its parent's insert returned. Bulk paths prepare each command
 * once and rebind its parameters for every row. The connection must already be open, because every
 * path that begins a transaction calls BeginTransaction on it.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using AlraLio.Utility;
using ATSIICore.Jobs;

using AlraLio.Utility.Calculators;


namespace ATSIICore.Sheets
{
    /// <summary>
    /// Only code in the same assembly can construct this class. Every command it creates runs on
    /// the connection passed in, so it shares that connection's open state with any other user of
    /// it. It also shares the connection's single pending local transaction.
    /// </summary>
    public class DBSheetsDataSource
        : IDBSheetsDataSource
    {
        #region DB Timeout
		// making up a larger timeout value - default timeout of 30 sec was not enough
		private const int SHEETS_COMMAND_TIMEOUT = 300;
		#endregion DB Timeout

	    #region member fields

        /// <summary>
        /// Every command and transaction in the class is created on this connection. It is set once
        /// in the constructor and never replaced.
        /// </summary>
        private readonly SqlConnection m_connection;

        #endregion

        /// <summary>
        /// Stores the connection without opening it, so the caller must open it before calling any
        /// method that begins a transaction or executes a command. A null connection is rejected
        /// here rather than failing on first use.
        /// </summary>
        internal DBSheetsDataSource(SqlConnection connection)
        {
            if (connection == null)
            {
                throw new ArgumentNullException("connection");
            }

            m_connection = connection;
        }

        /// <summary>
        /// Resolves the side's ID from the job and the front/back flag, then writes that side's
        /// sheet number through sp_SheetNumberUpdate inside the caller's transaction.
        /// </summary>
        public void UpdateSheetNumbers(SqlTransaction trans, IJobInfo jobInfo, 
            bool bIsFront, int iSheetNumber)
        {
            int iSheetSideID = ATSIIUtility.GetCurrentSheetSideID(jobInfo, bIsFront);

            SqlCommand comm = DBDataSourceHelper.CreateAndGetCommand
                                  (m_connection, "sp_SheetNumberUpdate");
            // SqlClient refuses to execute a command on a connection with a pending local
            // transaction unless the command is enlisted in it. That is why each command in this
            // class gets its Transaction assigned before it runs.
            comm.Transaction = trans;

            comm.Parameters.AddWithValue ("@ssID", iSheetSideID);
            comm.Parameters.AddWithValue ("@snNumber", iSheetNumber);

            comm.ExecuteNonQuery ();
        }

        /// <summary>
        /// Wraps the transactional overload so the update commits on its own. On any exception it
        /// rolls back, and the bare throw rethrows the original exception with its stack intact.
        /// </summary>
        public void UpdateSheetNumbers (IJobInfo jobInfo, bool bIsFront, int iSheetNumber)
        {
            SqlTransaction trans = m_connection.BeginTransaction();
            try
            {
                UpdateSheetNumbers (trans, jobInfo, bIsFront, iSheetNumber);
                trans.Commit ();
            }
            catch
            {
                trans.Rollback ();
                throw;
            }
        }

        /// <summary>
        /// Uses the same begin, commit and rollback wrapper, here around the overload that
        /// validates its arguments and resolves the side ID.
        /// </summary>
        public void UpdateIsMakeReadyMode(IJobInfo jobInfo,
                bool bIsInMakeReadyMode, IJobSheetSide sheetSide)
        {
            SqlTransaction trans = m_connection.BeginTransaction();
            try
            {
                UpdateIsMakeReadyMode(jobInfo, bIsInMakeReadyMode, sheetSide, trans);
                trans.Commit ();
            }
            catch
            {
                trans.Rollback ();
                throw;
            }
        }

        /// <summary>
        /// Checks both arguments before resolving the side ID. A null job or side therefore fails
        /// with an ArgumentNullException naming the parameter rather than somewhere inside the ID
        /// lookup.
        /// </summary>
        public void UpdateIsMakeReadyMode(IJobInfo jobInfo, bool bIsInMakeReadyMode, IJobSheetSide sheetSide, SqlTransaction trans)
        {
            if (jobInfo == null)
            {
                throw new ArgumentNullException("jobInfo");
            }
            if (sheetSide == null)
            {
                throw new ArgumentNullException("sheetSide");         
            }

            int iSheetSideID = ATSIIUtility.GetCurrentSheetSideID(jobInfo, sheetSide);
            UpdateIsMakeReadyMode(iSheetSideID, bIsInMakeReadyMode, trans);
        }

        /// <summary>
        /// The public overloads and AddImportedOKSheet share this method; AddImportedOKSheet passes
        /// true to put the side of a freshly imported OK sheet into make-ready mode. The boolean
        /// goes to sp_SetCurrentMode unchanged.
        /// </summary>
        private void UpdateIsMakeReadyMode(int iSheetSideID,
            bool bIsInMakeReadyMode, SqlTransaction trans)
        {
            SqlCommand comm = DBDataSourceHelper.CreateAndGetCommand
                                  (m_connection, "sp_SetCurrentMode");
            comm.Transaction = trans;

            comm.Parameters.AddWithValue ("@ssID", iSheetSideID);
            comm.Parameters.AddWithValue ("@ssIsInMakeReadyMode", bIsInMakeReadyMode);

            comm.ExecuteNonQuery ();
        }

        /// <summary>
        /// Resolves the side ID, then rewrites the state of every sheet in the list within the
        /// caller's transaction.
        /// </summary>
        public void SetSheetModes(SqlTransaction trans, IJobInfo jobInfo,
                                  IJobSheetSide sheetSide, ArrayList sheets)
        {
            int iSheetSideID = ATSIIUtility.GetCurrentSheetSideID(jobInfo, sheetSide);
            SetSheetModesInDB(trans, iSheetSideID, sheets);
        }

        /// <summary>
        /// Commits all the per-sheet state writes together or not at all. An exception on any
        /// sheet, including a list element that is not a Sheet, rolls back the writes already made
        /// for earlier sheets.
        /// </summary>
        public void SetSheetModes (IJobInfo jobInfo, IJobSheetSide sheetSide, ArrayList sheets)
        {
            SqlTransaction trans = m_connection.BeginTransaction();
            try
            {
                SetSheetModes (trans, jobInfo, sheetSide, sheets);
                trans.Commit();
            }
            catch
            {
                trans.Rollback ();
                throw;
            }
        }

        /// <summary>
        /// Sheet numbers are 1-based list positions: a list of three sheets runs sp_SetSheetMode
        /// three times, with numbers 1, 2 and 3. Each element is cast to Sheet, so any other type
        /// throws InvalidCastException. An empty list writes nothing.
        /// </summary>
        protected virtual void SetSheetModesInDB(SqlTransaction sqlTrans,
                           int iSheetSideID, ArrayList sheets)
        {
            for (int i = 0; i < sheets.Count; i++)
            {
                SetSheetModeInDB(sqlTrans, iSheetSideID, ((Sheet)sheets[i]).GetState(), i + 1);
            }
        }

        public virtual void SetSheetModeInDB(SqlTransaction sqlTrans, int iSheetSideID, 
            ESheetState eSheetState, int iSheetNumber)
        {
            SqlCommand comm = DBDataSourceHelper.CreateAndGetCommand
                                  (m_connection, "sp_SetSheetMode");
            comm.Transaction = sqlTrans;

            comm.Parameters.AddWithValue ("@ssID", iSheetSideID);
            comm.Parameters.AddWithValue ("@snNumber", iSheetNumber);
            comm.Parameters.AddWithValue ("@shState", (int)eSheetState);
            comm.ExecuteNonQuery ();
        }

        /// <summary>
        /// Deletes one sheet by its database ID through sp_SheetDeleteByID. The other overloads
        /// instead locate the sheet by side and sheet number.
        /// </summary>
        public void DeleteSheet (SqlTransaction trans, int iJobID, int iSheetID)
        {
            SqlCommand commDelete = PrepareDeleteSheetByID(trans, iJobID, iSheetID);
            commDelete.ExecuteNonQuery();
        }

        /// <summary>
        /// Resolves the side ID and forwards to the protected overload. That overload deletes by
        /// job, side and sheet number through sp_SheetDelete.
        /// </summary>
        public void DeleteSheet(SqlTransaction trans, IJobInfo jobInfo,
            IJobSheetSide sheetSide, int iSheetNumber)
        {
            int iSheetSideId = ATSIIUtility.GetCurrentSheetSideID(jobInfo, sheetSide);
            DeleteSheet(trans, jobInfo.GetJobID(), iSheetSideId, iSheetNumber);
        }

        /// <summary>
        /// Runs the delete by side and number in a transaction of its own, rolling back and
        /// rethrowing on failure.
        /// </summary>
        public void DeleteSheet(IJobInfo jobInfo, IJobSheetSide sheetSide, int iSheetNumber)
        {
            SqlTransaction trans = m_connection.BeginTransaction ();
            try
            {
                DeleteSheet (trans, jobInfo, sheetSide, iSheetNumber);
                trans.Commit ();
            }
            catch
            {
                trans.Rollback ();
                throw;
            }
        }

        /// <summary>
        /// Virtual, so a subclass can change how a sheet is located and removed. The default builds
        /// the command with PrepareDeleteSheet and executes it once.
        /// </summary>
        protected virtual void DeleteSheet (SqlTransaction sqlTrans, int iJobID,
            int iSheetSideID, int iSheetNumber)
        {
            SqlCommand commDelete = PrepareDeleteSheet (
                sqlTrans, iJobID, iSheetSideID, iSheetNumber);

            commDelete.ExecuteNonQuery ();
        }

        /// <summary>
        /// Binds the job, side and sheet number with AddWithValue, so the parameter types are
        /// inferred from the int arguments. The command is enlisted in the transaction before
        /// Prepare is called.
        /// </summary>
        private SqlCommand PrepareDeleteSheet(SqlTransaction sqlTrans, int iJobID,
                                              int iSheetSideID, int iSheetNumber)
        {
            SqlCommand commDelete = DBDataSourceHelper.CreateAndGetCommand
                                        (m_connection, "sp_SheetDelete");
            commDelete.Transaction = sqlTrans;

            commDelete.Parameters.AddWithValue ("@jbID", iJobID);
            commDelete.Parameters.AddWithValue ("@ssID", iSheetSideID);
            commDelete.Parameters.AddWithValue ("@snNumber", iSheetNumber);

            commDelete.Prepare();

            return commDelete;
        }


        /// <summary>
        /// Inserts a new measured sheet and everything measured on it in one transaction of its
        /// own, and returns the new sheet's database ID. It inserts the sheet row and reads the ID
        /// back, then inserts zones, patches, color data and zone averages under that ID without
        /// reflectances. Last, it sets the job's current sheet number to iSheetNumber. Any failure
        /// rolls back every row written so far.
        /// </summary>
        public int AddSheet(IJobInfo jobInfo, IJobSheetSide sheetSide, Sheet sheet, int iSheetNumber)
        {
            if (sheet == null)
            {
                throw new ArgumentNullException("sheet");
            }
            if (jobInfo == null)
            {
                throw new ArgumentNullException("jobInfo");
            }
            if (sheetSide == null)
            {
                throw new ArgumentNullException("sheetSide");
            }

            // The job and side IDs are resolved before the transaction starts. A failure here
            // therefore leaves nothing to roll back.
            int iJobID = jobInfo.GetJobID ();
            int iSheetSideID = ATSIIUtility.GetCurrentSheetSideID (jobInfo, sheetSide);

            SqlTransaction sqlTrans = m_connection.BeginTransaction ();

            int iSheetID;

            try
            {
                SqlCommand commSheet = DBDataSourceHelper.CreateAndGetCommandInATransaction
                                           (m_connection, "sp_SheetsInsert", sqlTrans,
                                               SHEETS_COMMAND_TIMEOUT);

                commSheet.Parameters.AddWithValue ("@ssID", iSheetSideID);
                commSheet.Parameters.AddWithValue ("@snNumber", iSheetNumber);
                commSheet.Parameters.AddWithValue ("@shState", sheet.GetState ());
                commSheet.Parameters.AddWithValue ("@shScanningDateTime", sheet.CreationTime);
                commSheet.Parameters.AddWithValue ("@shIsEmpty", sheet.IsEmpty());

                DBDataSourceHelper.AddRetValParamToCommand(commSheet);

                commSheet.ExecuteNonQuery ();

                // The unboxing cast requires the procedure to have set @RetVal to an int. The new
                // sheet ID is needed before any child row can be linked to it.
                iSheetID = (int)commSheet.Parameters["@RetVal"].Value;

                // Passes false, so this path never stores reflectances for regular sheets. Only
                // AddImportedOKSheet asks AddZones for them.
                AddZones (sqlTrans, iJobID, sheet, iSheetID, false);

                // Runs after all sheet data is written, in the same transaction. The job's current
                // sheet number therefore never points at a sheet whose data failed to store.
                UpdateCurrentSheetNum (sqlTrans, iJobID, iSheetNumber);

                sqlTrans.Commit ();
            }
            catch (Exception)
            {
                sqlTrans.Rollback ();
                throw;
            }

            return iSheetID;
        }

        /// <summary>
        /// Writes the job's current sheet number inside the caller's transaction. AddSheet calls it
        /// with the number of the sheet it has just inserted.
        /// </summary>
        protected void UpdateCurrentSheetNum(SqlTransaction sqlTrans, int iJobID,
                                             int iCurrentSheetNum)
        {
            SqlCommand commUpdateCurSheet = DBDataSourceHelper.CreateAndGetCommandInATransaction
                                                (m_connection, "sp_UpdateCurrentSheetNum",
                                                sqlTrans, SHEETS_COMMAND_TIMEOUT);

            commUpdateCurSheet.Parameters.AddWithValue ("@jbID", iJobID);
            commUpdateCurSheet.Parameters.AddWithValue ("@jbCurrentSheetNum", iCurrentSheetNum);
            commUpdateCurSheet.ExecuteNonQuery ();
        }

        /// <summary>
        /// Writes every existing zone of the sheet under iSheetID. The four insert commands are
        /// prepared once and rebound for each row, instead of a command being built per row. Zone
        /// numbers are 1-based and run up to and including GetMaxPrintedZone: with a maximum of 4
        /// where only zones 1 and 3 exist, only those two are written. A zone that exists but
        /// returns a null segment array is skipped.
        /// </summary>
        protected void AddZones (SqlTransaction sqlTrans, int iJobID,
            Sheet sheet, int iSheetID, bool bStoreRefls)
        {
            // Reflectances are requested only when the sheet actually has them, and the flag is
            // cleared otherwise. The same flag then goes to both PrepareColorData and
            // AddColorData, so the command's parameter set and the values filled into it agree.
            if (bStoreRefls && !sheet.IsReflsAvailable())
            {
                bStoreRefls = false;
            }

            // get SQLCommand for inserting zone
            SqlCommand commZone = PrepareZone (sqlTrans, true);

            // get SQLCommand for inserting zone averages
            SqlCommand commZoneAvg = PrepareAddZoneAverages (sqlTrans);

            // get SQLCommand for inserting measured patch
            SqlCommand commMeasuredpatches = PrepareAddMeasuredPatches(sqlTrans);

            // get SQLCommand for inserting color data
            SqlCommand commColorData = PrepareColorData (sqlTrans, bStoreRefls);

            // store zone data to DB
            for (int i = 1; i <= sheet.GetMaxPrintedZone (); i++)
            {
                if (sheet.ZoneExists(i))
                {
                    ColorBar.MeasuredColorBarSegment[] zone = sheet.GetZone(i);
                    if (zone != null)
                    {
                        // The zone ID returned by the insert becomes the parent of both the zone's
                        // patches and its averages.
                        int iZoneID = AddZone (commZone, commMeasuredpatches, commColorData,
                                               zone, iSheetID, i, bStoreRefls);

                        // Averages come from the sheet's shared ZoneAverages object, looked up by
                        // zone number inside AddZoneAverages. A null ZoneAverages throws there and
                        // so aborts the caller's transaction.
                        AddZoneAverages (commZoneAvg, iJobID, iZoneID, i, sheet.ZoneAverages);
                    }
                }
            }
        }

        protected SqlCommand PrepareZone (SqlTransaction sqlTrans, bool bInsertZone)
        {
            SqlCommand commZone;
            if (bInsertZone)
            {
                commZone = DBDataSourceHelper.CreateAndGetCommandInATransaction
                               (m_connection, "sp_ZonesInsert", sqlTrans, SHEETS_COMMAND_TIMEOUT);
            }
            else
            {
                commZone = DBDataSourceHelper.CreateAndGetCommandInATransaction
                               (m_connection, "sp_GetZoneIDBySheetIDZoneNumber", sqlTrans,
                                SHEETS_COMMAND_TIMEOUT);
            }

            commZone.Parameters.Add ("@zoshID", SqlDbType.Int);
            commZone.Parameters.Add ("@zoNumber", SqlDbType.Int);

            DBDataSourceHelper.AddRetValParamToCommand(commZone);

            commZone.Prepare ();

            return commZone;
        }

        protected int AddZone (SqlCommand cmdZone, SqlCommand cmdMeasuredPatches,
                              SqlCommand cmdColorData, ColorBar.MeasuredColorBarSegment[] cgSegment, 
                              int iSheetID, int iZoneNumber, bool bStoreRefls)
        {
            cmdZone.Parameters["@zoshID"].Value = iSheetID;
            cmdZone.Parameters["@zoNumber"].Value = iZoneNumber;

            cmdZone.ExecuteNonQuery ();

            // The zone ID has to be read back before any segment is written, because every patch
            // row stores it.
            int iZoneID = (int) cmdZone.Parameters["@RetVal"].Value;

            for (int i = 0; i < cgSegment.Length; i++)
            {
                ColorBar.MeasuredColorBarSegment cgSeg = cgSegment[i];
                if (null != cgSeg)
                {
                    AddMeasuredPatches(cmdMeasuredPatches, cmdColorData, cgSeg, iSheetID, i, iZoneID, bStoreRefls);
                }
            }

            return iZoneID;
        }

        /// <summary>
        /// Declares all eight patch columns once, with explicit SQL types. AddMeasuredPatches
        /// overwrites every one of them for each patch, so no value from a previous patch carries
        /// over.
        /// </summary>
        protected SqlCommand PrepareAddMeasuredPatches(SqlTransaction sqlTrans)
        {
            SqlCommand commMeasuredpatch = DBDataSourceHelper.CreateAndGetCommandInATransaction
                                               (m_connection, "sp_MeasuredPatchesInsert",
                                               sqlTrans, SHEETS_COMMAND_TIMEOUT);

            commMeasuredpatch.Parameters.Add ("@shID", SqlDbType.Int);
            commMeasuredpatch.Parameters.Add ("@mpchZoID", SqlDbType.Int);
            commMeasuredpatch.Parameters.Add ("@mpchWidth", SqlDbType.Decimal);
            commMeasuredpatch.Parameters.Add ("@mpchLocationFromBeginSheet", SqlDbType.Decimal);
            commMeasuredpatch.Parameters.Add ("@mpchIsDud", SqlDbType.Bit);
            commMeasuredpatch.Parameters.Add ("@mpchcodID", SqlDbType.Int);
            commMeasuredpatch.Parameters.Add ("@mpchNumber", SqlDbType.Int);
            commMeasuredpatch.Parameters.Add("@cbLocation", SqlDbType.Int);

            DBDataSourceHelper.AddRetValParamToCommand(commMeasuredpatch);

            commMeasuredpatch.Prepare ();

            return commMeasuredpatch;
        }

        /// <summary>
        /// Inserts every patch of one segment, in index order from zero to Count minus one. Each
        /// patch's color data is inserted first, because the measured-patch row stores the
        /// color-data ID that insert returns. The sheet ID, zone ID and segment location are the
        /// same for every patch of the call.
        /// </summary>
        private void AddMeasuredPatches(SqlCommand cmdMP, SqlCommand cmdColorData,
            ColorBar.IMeasuredColorBarSegment cbSeg, int iSheetID, int iCBLocation, int iZoneID, bool bStoreRefls)
        {
            for (int i = 0; i < cbSeg.Count; i++)
            {
                ColorBar.PatchMeasured patchMeasured = cbSeg[i];

                int iColorID = AddColorData(patchMeasured.MeasuredColorData, cmdColorData, bStoreRefls);

                cmdMP.Parameters["@shID"].Value = iSheetID;
                cmdMP.Parameters["@mpchZoID"].Value = iZoneID;
                cmdMP.Parameters["@mpchWidth"].Value =
                    System.Convert.ToDecimal(patchMeasured.MeasuredWidth);
                cmdMP.Parameters["@mpchLocationFromBeginSheet"].Value =
                    System.Convert.ToDecimal(patchMeasured.MeasuredLeftmostStartPos);
                cmdMP.Parameters["@mpchIsDud"].Value = patchMeasured.IsDud;
                cmdMP.Parameters["@mpchcodID"].Value = iColorID;
                cmdMP.Parameters["@mpchNumber"].Value = patchMeasured.PatchNumber;
                cmdMP.Parameters["@cbLocation"].Value = iCBLocation;
                cmdMP.ExecuteNonQuery();
            }
        }


        /// <summary>
        /// The base command carries the illuminant/observer, L, a, b, the density status and four
        /// density channels. Reflectance parameters are added only when bStoreRefls is true, so the
        /// caller must pass AddColorData the same flag used here.
        /// </summary>
        protected SqlCommand PrepareColorData (SqlTransaction sqlTrans, bool bStoreRefls)
        {
            // get SQLCommand for inserting color data
            SqlCommand commColorData = DBDataSourceHelper.CreateAndGetCommandInATransaction
                                           (m_connection, "sp_ColorDataInsert", sqlTrans,
                                           SHEETS_COMMAND_TIMEOUT);

            commColorData.Parameters.Add ("@codIllumObs", SqlDbType.TinyInt);
            commColorData.Parameters.Add ("@codL", SqlDbType.Decimal);
            commColorData.Parameters.Add ("@codA", SqlDbType.Decimal);
            commColorData.Parameters.Add ("@codB", SqlDbType.Decimal);
            commColorData.Parameters.Add ("@codDensityStatus", SqlDbType.TinyInt);
            commColorData.Parameters.Add ("@codDensityV", SqlDbType.Decimal);
            commColorData.Parameters.Add ("@codDensityC", SqlDbType.Decimal);
            commColorData.Parameters.Add ("@codDensityM", SqlDbType.Decimal);
            commColorData.Parameters.Add ("@codDensityY", SqlDbType.Decimal);

            if (bStoreRefls)
            {
                DBDataSourceHelper.InitReflsParamsToParams (commColorData.Parameters);
            }

            DBDataSourceHelper.AddRetValParamToCommand(commColorData);

            commColorData.Prepare ();
            return commColorData;
        }

        private static int AddColorData (ColorData cdMeasured, SqlCommand cmdColorData, bool bStoreRefls)
        {
            if (ApplicationOptions.IsDensityOnly ())
            {
                cmdColorData.Parameters["@codIllumObs"].Value = System.DBNull.Value;
                cmdColorData.Parameters["@codL"].Value = System.DBNull.Value;
                cmdColorData.Parameters["@codA"].Value = System.DBNull.Value;
                cmdColorData.Parameters["@codB"].Value = System.DBNull.Value;
            }
            else
            {
                if (bStoreRefls)
                {
                    DBDataSourceHelper.UpdateReflsParamToParams
                        (cmdColorData.Parameters,
                         cdMeasured.GetRefls());
                }

                cmdColorData.Parameters["@codIllumObs"].Value = cdMeasured.GetIllumOBS ();
                cmdColorData.Parameters["@codL"].Value = GetTruncatedValue (cdMeasured.GetLab().L);
                cmdColorData.Parameters["@codA"].Value = GetTruncatedValue (cdMeasured.GetLab().a);
                cmdColorData.Parameters["@codB"].Value = GetTruncatedValue (cdMeasured.GetLab().b);
            }

            // Density status and all four truncated densities are written in both modes, so a
            // density-only row still records every channel.
            cmdColorData.Parameters["@codDensityStatus"].Value = cdMeasured.GetDensityStatus ();
            cmdColorData.Parameters["@codDensityV"].Value = GetTruncatedValue (cdMeasured.GetDensity().v);
            cmdColorData.Parameters["@codDensityC"].Value = GetTruncatedValue (cdMeasured.GetDensity().c);
            cmdColorData.Parameters["@codDensityM"].Value = GetTruncatedValue (cdMeasured.GetDensity().m);
            cmdColorData.Parameters["@codDensityY"].Value = GetTruncatedValue (cdMeasured.GetDensity().y);

            cmdColorData.ExecuteNonQuery ();
            return (int)cmdColorData.Parameters["@RetVal"].Value;
        }

        /// <summary>
        /// Passes the value to MathEx.TruncateWithMultiplier with a multiplier of 10000, then
        /// converts the result to decimal for the Decimal-typed parameters.
        /// </summary>
        private static decimal GetTruncatedValue (double dValue)
        {
            return System.Convert.ToDecimal (MathEx.TruncateWithMultiplier (dValue, 10000));
        }

        #region Zone Averages

        /// <summary>
        /// Declares the key columns (job, color name, group name and zone ID) and fourteen decimal
        /// measures, all bound per row by AddZoneAverages. The command is created first and then
        /// enlisted in the caller's transaction.
        /// </summary>
        protected SqlCommand PrepareAddZoneAverages(SqlTransaction sqlTrans)
        {
            SqlCommand commZoneAverages = DBDataSourceHelper.CreateAndGetCommand(m_connection,
                                            "sp_ZoneAveragesInsert", SHEETS_COMMAND_TIMEOUT);
            commZoneAverages.Transaction = sqlTrans;

            commZoneAverages.Parameters.Add("@jbID", SqlDbType.Int);
            commZoneAverages.Parameters.Add("@coName", SqlDbType.NVarChar);
            commZoneAverages.Parameters.Add("@cogrName", SqlDbType.NVarChar);
            commZoneAverages.Parameters.Add("@zazoID", SqlDbType.Int);
            commZoneAverages.Parameters.Add("@zaDensity", SqlDbType.Decimal);
            commZoneAverages.Parameters.Add("@zaDotGain", SqlDbType.Decimal);
            commZoneAverages.Parameters.Add("@zaTrapping", SqlDbType.Decimal);
            commZoneAverages.Parameters.Add("@zaPrintContrast", SqlDbType.Decimal);
            commZoneAverages.Parameters.Add("@zaHueError", SqlDbType.Decimal);
            commZoneAverages.Parameters.Add("@zaGrayBalance", SqlDbType.Decimal);
            commZoneAverages.Parameters.Add("@zaGrayness", SqlDbType.Decimal);
            commZoneAverages.Parameters.Add("@zaBrightness", SqlDbType.Decimal);
            commZoneAverages.Parameters.Add("@zaL", SqlDbType.Decimal);
            commZoneAverages.Parameters.Add("@zaA", SqlDbType.Decimal);
            commZoneAverages.Parameters.Add("@zaB", SqlDbType.Decimal);
            commZoneAverages.Parameters.Add("@zaG7NeutralDensity", SqlDbType.Decimal);
            commZoneAverages.Parameters.Add("@zaG7DeltaEAB", SqlDbType.Decimal);
            commZoneAverages.Parameters.Add("@zaG7NeutralTintDensity", SqlDbType.Decimal);

            commZoneAverages.Prepare();

            return commZoneAverages;
        }

        /// <summary>
        /// Writes one zone-averages row for each color key found for the zone. The zone's table
        /// maps (color key, attribute) pairs to averaged values. The method first groups attributes
        /// by color key, then for each key fills a single row, where each attribute sets its own
        /// column and a column without a value stays NULL. It is virtual, so subclasses can store
        /// averages differently.
        /// </summary>
        protected virtual void AddZoneAverages(SqlCommand cmdZoneAvg, int iJobID,
            int iZoneID, int iZoneNumber, ZoneAverages zoneAverages)
        {
            if (zoneAverages == null)
            {
                throw new ArgumentNullException("zoneAverages");
            }

            Hashtable zoneTableForGivenZoneNumber;

            // GetHashtableForZoneNumber signals a zone without averages by throwing
            // ApplicationException. That case counts as nothing to store, while a null argument is
            // still an error.
            try
            {
                zoneTableForGivenZoneNumber = zoneAverages.GetHashtableForZoneNumber(iZoneNumber);
            }
            catch (ApplicationException)
            {
                // no zone averages for this zone number - don't store
                return;
            }

            if (zoneTableForGivenZoneNumber == null)
            {
                throw new NullReferenceException("hashtable");
            }

            ICollection keys = zoneTableForGivenZoneNumber.Keys;

            // First, group by key (color, group) to filter out attributes that don't belong to the key
            Hashtable keyTable = new Hashtable();
            // For example, the pairs (Cyan, Density), (Cyan, DotGain) and (Black, Density) give
            // two color keys: Cyan with [Density, DotGain] and Black with [Density]. So two rows
            // are written. Grouping relies on ColorKey's equality in the Hashtable, so equal keys
            // taken from different pair objects share one list.
            foreach (TColorKeyAndEAttribute keyAttrIterator in keys)
            {
                ColorKey colorKey = keyAttrIterator.ColorKey;
                if (!keyTable.ContainsKey(colorKey))
                {
                    keyTable[colorKey] = new ArrayList();
                }

                (keyTable[colorKey] as ArrayList).Add(keyAttrIterator.AttrType);
            }

            // Now, iterate over the list of keys, and add the attributes for each.
            // Nonexistent or N/A values will be added as NULLs.
            foreach (ColorKey colorKeyIterator in keyTable.Keys)
            {
                // Every measure is reset to NULL before each row, because the command is reused
                // across color keys and zones. Without the reset, a value from the previous row
                // would be stored for an attribute this key lacks.
                cmdZoneAvg.Parameters["@jbID"].Value = iJobID;
                cmdZoneAvg.Parameters["@coName"].Value = colorKeyIterator.ColorName;
                cmdZoneAvg.Parameters["@cogrName"].Value = colorKeyIterator.GroupName;
                cmdZoneAvg.Parameters["@zazoID"].Value = iZoneID;
                cmdZoneAvg.Parameters["@zaDensity"].Value = DBNull.Value;
                cmdZoneAvg.Parameters["@zaDotGain"].Value = DBNull.Value;
                cmdZoneAvg.Parameters["@zaTrapping"].Value = DBNull.Value;
                cmdZoneAvg.Parameters["@zaPrintContrast"].Value = DBNull.Value;
                cmdZoneAvg.Parameters["@zaHueError"].Value = DBNull.Value;
                cmdZoneAvg.Parameters["@zaGrayBalance"].Value = DBNull.Value;
                cmdZoneAvg.Parameters["@zaGrayness"].Value = DBNull.Value;
                cmdZoneAvg.Parameters["@zaBrightness"].Value = DBNull.Value;
                cmdZoneAvg.Parameters["@zaL"].Value = DBNull.Value;
                cmdZoneAvg.Parameters["@zaA"].Value = DBNull.Value;
                cmdZoneAvg.Parameters["@zaB"].Value = DBNull.Value;
                cmdZoneAvg.Parameters["@zaG7NeutralDensity"].Value = DBNull.Value;
                cmdZoneAvg.Parameters["@zaG7DeltaEAB"].Value = DBNull.Value;
                cmdZoneAvg.Parameters["@zaG7NeutralTintDensity"].Value = DBNull.Value;

                AverageCalculatedValue values;

                foreach (EAttributeType attrType in (keyTable[colorKeyIterator] as ArrayList))
                {
                    // A new pair object is built for the lookup, so it finds the entry only if the
                    // pair type compares equal by value. A missing entry leaves its column NULL.
                    TColorKeyAndEAttribute lookupKeyAttr = new TColorKeyAndEAttribute(colorKeyIterator,
                                                                                      attrType);

                    values = (AverageCalculatedValue)zoneTableForGivenZoneNumber[lookupKeyAttr];

                    if (values == null)
                    {
                        continue;
                    }
                    
                    switch (attrType)
                    {
                        // Values of this attribute are looked up but not stored in the averages
                        // row.
                        case EAttributeType.ATTRIBUTE_COLOR_AT_EQUIVALENT_DENSITY:
                            break;
                        
                        case EAttributeType.ATTRIBUTE_DENSITY:
                            cmdZoneAvg.Parameters["@zaDensity"].Value =
                                System.Convert.ToDecimal(values.ActualValue.DValue1);
                            break;

                        case EAttributeType.ATTRIBUTE_DOT_GAIN:
                            cmdZoneAvg.Parameters["@zaDotGain"].Value =
                                System.Convert.ToDecimal(values.ActualValue.DValue1);
                            break;
                            
                        case EAttributeType.ATTRIBUTE_TRAPPING:
                            cmdZoneAvg.Parameters["@zaTrapping"].Value = 
                                System.Convert.ToDecimal(values.ActualValue.DValue1);
                            break;

                        case EAttributeType.ATTRIBUTE_PRINT_CONTRAST:
                            cmdZoneAvg.Parameters["@zaPrintContrast"].Value = 
                                System.Convert.ToDecimal(values.ActualValue.DValue1);
                            break;

                        case EAttributeType.ATTRIBUTE_HUE_ERROR:
                            cmdZoneAvg.Parameters["@zaHueError"].Value = 
                                System.Convert.ToDecimal(values.ActualValue.DValue1);
                            break;

                        case EAttributeType.ATTRIBUTE_GRAY_BALANCE:
                            cmdZoneAvg.Parameters["@zaGrayBalance"].Value = 
                                System.Convert.ToDecimal(values.ActualValue.DValue1);
                            break;

                        // All four delta-E kinds fill the L, a and b columns from a three-part
                        // value. ATTRIBUTE_L, ATTRIBUTE_A and ATTRIBUTE_B write the same columns,
                        // so when a color key has both kinds, whichever is processed later for
                        // that key sets the stored values.
                        case EAttributeType.ATTRIBUTE_DELTAE_LAB:
                        case EAttributeType.ATTRIBUTE_DELTAE_CMC:
                        case EAttributeType.ATTRIBUTE_DELTAE_CIE94:
                        case EAttributeType.ATTRIBUTE_DELTAE_CIE2000:
                            AddDeltaEValueToZoneAverage(values, cmdZoneAvg);                            
                            break;

                        case EAttributeType.ATTRIBUTE_GRAYNESS:
                            cmdZoneAvg.Parameters["@zaGrayness"].Value = 
                                System.Convert.ToDecimal(values.ActualValue.DValue1);
                            break;

                        case EAttributeType.ATTRIBUTE_BRIGHTNESS:
                            cmdZoneAvg.Parameters["@zaBrightness"].Value = 
                                System.Convert.ToDecimal(values.ActualValue.DValue1);
                            break;
  
                        case EAttributeType.ATTRIBUTE_L:
                            cmdZoneAvg.Parameters["@zaL"].Value =
                                System.Convert.ToDecimal(values.ActualValue.DValue1);
                            break;

                        case EAttributeType.ATTRIBUTE_A:
                            cmdZoneAvg.Parameters["@zaA"].Value =
                                System.Convert.ToDecimal(values.ActualValue.DValue1);
                            break;

                        case EAttributeType.ATTRIBUTE_B:
                            cmdZoneAvg.Parameters["@zaB"].Value =
                                System.Convert.ToDecimal(values.ActualValue.DValue1);
                            break;

                        // This attribute carries two results: DValue1 goes to the G7 neutral
                        // density column and DValue2 to the G7 delta E ab column.
                        // ATTRIBUTE_G7_DELTAE_AB also writes that second column if present.
                        case EAttributeType.ATTRIBUTE_G7_NEUTRAL_DENSITY:
                            cmdZoneAvg.Parameters["@zaG7NeutralDensity"].Value =
                                System.Convert.ToDecimal(values.ActualValue.DValue1);
                            cmdZoneAvg.Parameters["@zaG7DeltaEAB"].Value =
                                System.Convert.ToDecimal(values.ActualValue.DValue2);
                            break;

                        case EAttributeType.ATTRIBUTE_G7_DELTAE_AB:
                            cmdZoneAvg.Parameters["@zaG7DeltaEAB"].Value =
                                System.Convert.ToDecimal(values.ActualValue.DValue1);
                            break;

                         case EAttributeType.ATTRIBUTE_G7_NEUTRAL_TINT_DENSITY:
                            cmdZoneAvg.Parameters["@zaG7NeutralTintDensity"].Value =
                                System.Convert.ToDecimal(values.ActualValue.DValue1);
                            break;
  
                        // An attribute not listed here throws, and through the callers this rolls
                        // back the whole transaction.
                        default:
                            throw new ApplicationException(
                                String.Format("Invalid attribute: {0}", attrType));
                    }
                }

                // Executes once per color key, after all of that key's attributes have been
                // applied.
                cmdZoneAvg.ExecuteNonQuery();
            }
        }

        private static void AddDeltaEValueToZoneAverage(AverageCalculatedValue values, SqlCommand cmdZoneAvg)
        {
            if (values.ActualValue.EValueType == EAverageCalculatedValueType.MULTI_VALUE)
            {
                cmdZoneAvg.Parameters["@zaL"].Value =
                    System.Convert.ToDecimal(values.ActualValue.DValue1);
                cmdZoneAvg.Parameters["@zaA"].Value =
                    System.Convert.ToDecimal(values.ActualValue.DValue2);
                cmdZoneAvg.Parameters["@zaB"].Value =
                    System.Convert.ToDecimal(values.ActualValue.DValue3);
            }
            else
            {
                throw new ApplicationException("Attribute is not multi value type");
            }
        }

        /// <summary>
        /// Replaces a zone's averages by deleting every existing row for the zone ID before
        /// inserting fresh ones. With bAddZoneAverages false, nothing changes.
        /// </summary>
        private void UpdateZoneAverages (SqlCommand cmdZoneAvgDelete, SqlCommand cmdZoneAvgAdd,
            int iJobID, int iZoneID, int iZoneNumber, ZoneAverages zoneAverages, bool bAddZoneAverages)
        {
            if (bAddZoneAverages)
            {
                // Deleting first means repeated updates do not pile up rows. A color key missing
                // from the new averages also loses its old row instead of keeping it.
                DeleteExistingZoneAverages(cmdZoneAvgDelete, iZoneID);
                AddZoneAverages(cmdZoneAvgAdd, iJobID, iZoneID, iZoneNumber, zoneAverages);
            }
        }

        /// <summary>
        /// Creates the delete command and enlists it in the transaction. It is bound to a zone ID
        /// on each call by DeleteExistingZoneAverages, so one command serves every zone of an
        /// update.
        /// </summary>
        protected SqlCommand PrepareDeleteZoneAverages(SqlTransaction sqlTrans)
        {
            SqlCommand commZoneAverages = DBDataSourceHelper.CreateAndGetCommand(m_connection,
                                                                                 "sp_ZoneAveragesDelete");
            commZoneAverages.Transaction = sqlTrans;
            commZoneAverages.Parameters.Add("@zazoID", SqlDbType.Int);

            commZoneAverages.Prepare();

            return commZoneAverages;
        }

        protected static void DeleteExistingZoneAverages(SqlCommand cmdZoneAvgDelete, int iZoneID)
        {
            cmdZoneAvgDelete.Parameters["@zazoID"].Value = iZoneID;
            cmdZoneAvgDelete.ExecuteNonQuery();
        }
        #endregion Zone Averages

        #region keys on/off
        /// <summary>
        /// Applies a change in which zones and patches of a stored sheet are active. In its own
        /// transaction it finds the sheet's ID from job, side and sheet number, then deletes the
        /// listed patches. It then replaces the averages of every zone still on the sheet and
        /// deletes the listed zones. Everything commits together or rolls back on any exception.
        /// </summary>
        public void UpdateSheetOnKeysOnOffStatusChange(int iJobID, int iSheetSideID, Sheet sheet,
             int iCurrentSheetNumber)
        {
            if (sheet == null)
            {
                throw new ArgumentNullException("sheet");
            }

            SqlTransaction sqlTrans = m_connection.BeginTransaction();

            try
            {
                // The sheet ID lookup and command preparation run on the new transaction.
                int iCurrentSheetID = GetCurrentSheetIDFromJobIDSheetSideIDSheetNumber(sqlTrans, iJobID,
                                                                                      iSheetSideID,
                                                                                      iCurrentSheetNumber);

                // Passing false selects the zone-ID lookup procedure. Every step below uses it to
                // turn zone numbers into zone IDs.
                SqlCommand cmdZoneSelect = PrepareZone(sqlTrans, false);
                SqlCommand cmdMeasuredPatchDelete = PrepareDeleteMeasuredPatch(sqlTrans);
                SqlCommand cmdZoneDelete = PrepareDeleteZone(sqlTrans);
                SqlCommand cmdZoneAvgAdd = PrepareAddZoneAverages(sqlTrans);
                SqlCommand cmdZoneAvgDelete = PrepareDeleteZoneAverages(sqlTrans);

                UpdateZoneOnKeysOnOffStatusChange(cmdZoneSelect, cmdZoneDelete,
                    cmdZoneAvgDelete, cmdZoneAvgAdd, cmdMeasuredPatchDelete, sheet, iJobID,
                    iCurrentSheetID);
                sqlTrans.Commit();
            }
            catch (Exception)
            {
                sqlTrans.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Order matters here: patch deletion and average replacement both look zones up by number.
        /// Zones to be removed are therefore deleted last, after those lookups no longer need them.
        /// </summary>
        private void UpdateZoneOnKeysOnOffStatusChange(SqlCommand cmdZoneSelect, 
            SqlCommand cmdZoneDelete, SqlCommand cmdZoneAvgDelete, SqlCommand cmdZoneAvgAdd,
            SqlCommand cmdMeasuredPatchDelete, Sheet sheet, int iJobID, int iSheetID)
        {
            if (sheet == null)
            {
                throw new ArgumentNullException("sheet");
            }

            DeleteUnwantedMeasuredPatches(sheet.ToBeDeletedPatchNumbersPerZone,
                cmdZoneSelect, iSheetID, cmdMeasuredPatchDelete);

            DeleteExistingZoneAveragesAddNewZoneAverages(sheet, cmdZoneSelect, iSheetID,
                cmdZoneAvgDelete, cmdZoneAvgAdd, iJobID);

            DeleteUnwantedZones(sheet.ToBeDeletedZones, cmdZoneSelect, iSheetID,
            cmdZoneDelete);
        }

        /// <summary>
        /// Each entry must be a boxed int zone number. A zone whose lookup returns an ID of zero or
        /// less is skipped, so a zone not found is ignored rather than causing a failure.
        /// </summary>
        private static void DeleteUnwantedZones(ArrayList arrToBeDeletedZones,
            SqlCommand cmdZoneSelect, int iSheetID, SqlCommand cmdZoneDelete)
        {
            if (arrToBeDeletedZones == null)
            {
                throw new ArgumentNullException("arrToBeDeletedZones"); 
            }
            foreach (int iZoneNumber in arrToBeDeletedZones)
            {
                int iZoID = GetZoneIDFromSheetIDAndZoneNumber(cmdZoneSelect, iSheetID,
                    iZoneNumber);
                if (iZoID > 0)
                {
                    DeleteZone(cmdZoneDelete, iZoID);
                }
            }
        }


        /// <summary>
        /// The dictionary maps a zone number to a list of per-segment lists of patch numbers. For
        /// example, zone 3 mapped to [[5, 6], [9]] deletes patches 5, 6 and 9 under the zone ID
        /// found for this sheet and zone 3. The zone lookup runs once per zone, not once per patch.
        /// </summary>
        private static void DeleteUnwantedMeasuredPatches(IDictionary hashToBeDeletedPatchNumbersPerZone,
            SqlCommand cmdZoneSelect, int iSheetID, SqlCommand cmdMeasuredPatchDelete)
        {
            if (hashToBeDeletedPatchNumbersPerZone == null)
            {
                throw new ArgumentNullException("hashToBeDeletedPatchNumbersPerZone");
            }

            if (hashToBeDeletedPatchNumbersPerZone.Count > 0)
            {
                foreach (int iZoneNumber in hashToBeDeletedPatchNumbersPerZone.Keys)
                {
                    int iZoID = GetZoneIDFromSheetIDAndZoneNumber(cmdZoneSelect, iSheetID,
                        iZoneNumber);

                    // delete the unwanted IDs per segment
                    foreach (ArrayList arrToBeDeletedIDsPerSegment in (ArrayList)hashToBeDeletedPatchNumbersPerZone[iZoneNumber])
                    {
                        foreach (int iPatchNumber in arrToBeDeletedIDsPerSegment)
                        {
                            DeleteMeasuredPatch(cmdMeasuredPatchDelete, iZoID, iPatchNumber);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Walks zone numbers 1 through GetMaxPrintedZone. For each zone still on the sheet, it
        /// looks up the zone's ID and replaces the stored averages with the sheet's current ones.
        /// </summary>
        private void DeleteExistingZoneAveragesAddNewZoneAverages(Sheet sheet, 
            SqlCommand cmdZoneSelect, int iSheetID, SqlCommand cmdZoneAvgDelete, 
            SqlCommand cmdZoneAvgAdd, int iJobID)
        {
            for (int i = 1; i <= sheet.GetMaxPrintedZone(); i++)
            {
                if (sheet.ZoneExists(i))
                {
                    // this zone is in the sheet - update zone averages
                    int iZoneID = GetZoneIDFromSheetIDAndZoneNumber(cmdZoneSelect, iSheetID, i);
                    UpdateZoneAverages(cmdZoneAvgDelete, cmdZoneAvgAdd, iJobID, iZoneID, i,
                        sheet.ZoneAverages, true);
                }
            }
        }

        private int GetCurrentSheetIDFromJobIDSheetSideIDSheetNumber(SqlTransaction sqlTrans,
            int iJobID, int iSheetSideID, int iCurrentSheetNumber)
        {
            SqlCommand commCurrentSheet = DBDataSourceHelper.CreateAndGetCommandInATransaction
                                        (m_connection, "sp_GetCurrentSheetIDByJobIDSheetSideIDSheetNumber",
                                        sqlTrans);

            commCurrentSheet.Parameters.AddWithValue ("@jbID", iJobID);
            commCurrentSheet.Parameters.AddWithValue ("@ssID", iSheetSideID);
            commCurrentSheet.Parameters.AddWithValue ("@snNumber", iCurrentSheetNumber);

            DBDataSourceHelper.AddRetValParamToCommand(commCurrentSheet);

            commCurrentSheet.ExecuteNonQuery();
            return (int)commCurrentSheet.Parameters["@RetVal"].Value;
        }

        private static int GetZoneIDFromSheetIDAndZoneNumber(SqlCommand cmdZone, int iSheetID,
            int iZoneNumber)
        {
            cmdZone.Parameters["@zoshID"].Value = iSheetID;
            cmdZone.Parameters["@zoNumber"].Value = iZoneNumber;

            // find the zone id
            cmdZone.ExecuteNonQuery();

            return (int)cmdZone.Parameters["@RetVal"].Value;
        }

        /// <summary>
        /// Deletes by zone ID and patch number, so one prepared command serves every patch of every
        /// zone in the update.
        /// </summary>
        private SqlCommand PrepareDeleteMeasuredPatch(SqlTransaction sqlTrans)
        {
            SqlCommand cmdMeasuredPatchDelete = DBDataSourceHelper.CreateAndGetCommandInATransaction
                                                (m_connection, "sp_DeleteMeasuredPatchesByZoneIDAndPatchNumber",
                                                sqlTrans);

            cmdMeasuredPatchDelete.Parameters.Add("@mpchzoID", SqlDbType.Int);
            cmdMeasuredPatchDelete.Parameters.Add("@pchNumber", SqlDbType.Int);

            cmdMeasuredPatchDelete.Prepare();

            return cmdMeasuredPatchDelete;
        }

        private static void DeleteMeasuredPatch(SqlCommand cmdMeasuredPatchDelete, int iZoID,
            int iPatchNumber)
        {
            cmdMeasuredPatchDelete.Parameters["@mpchzoID"].Value = iZoID;
            cmdMeasuredPatchDelete.Parameters["@pchNumber"].Value = iPatchNumber;
            cmdMeasuredPatchDelete.ExecuteNonQuery();
        }
        
        /// <summary>
        /// Deletes a whole zone by its ID; DeleteZone binds the ID on each call.
        /// </summary>
        private SqlCommand PrepareDeleteZone(SqlTransaction sqlTrans)
        {
            SqlCommand cmdZoneDelete = DBDataSourceHelper.CreateAndGetCommandInATransaction
                                       (m_connection, "sp_ZonesDelete", sqlTrans);

            cmdZoneDelete.Parameters.Add("@zoID", SqlDbType.Int);
            cmdZoneDelete.Prepare();

            return cmdZoneDelete;
        }

        private static void DeleteZone(SqlCommand cmdZoneDelete, int iZoID)
        {
            cmdZoneDelete.Parameters["@zoID"].Value = iZoID;
            cmdZoneDelete.ExecuteNonQuery();
        }
        #endregion keys on off

        #region Import OK Sheet

        /// <summary>
        /// Imports an OK sheet in a transaction of its own and returns its new database ID. Any
        /// failure rolls back the sheet row, the mode change, the OK-sheet link and all zone data
        /// together.
        /// </summary>
        public int AddImportedOKSheet(IJobInfo jobInfo, IJobSheetSide sheetSide, Sheet sheet)
        {
            SqlTransaction sqlTrans = m_connection.BeginTransaction();

            int iSheetID;

            try
            {
                iSheetID = AddImportedOKSheet(sqlTrans, jobInfo, sheetSide, sheet);

                sqlTrans.Commit();
            }
            catch (Exception)
            {
                sqlTrans.Rollback();
                throw;
            }

            return iSheetID;
        }

        /// <summary>
        /// Turns the side into its front/back flag and forwards.
        /// </summary>
        public int AddImportedOKSheet(SqlTransaction sqlTrans, IJobInfo jobInfo,
            IJobSheetSide sheetSide, Sheet sheet)
        {
            return AddImportedOKSheet(sqlTrans, jobInfo, sheetSide.IsSheetFront(), sheet);
        }

        /// <summary>
        /// Requires a non-null sheet in the EOKSheet state; otherwise ApplicationException reports
        /// the state. After inserting the sheet row, it switches the side into make-ready mode,
        /// records the new sheet as the side's OK sheet, and stores its zones with reflectances
        /// requested. All of this runs in that order in the caller's transaction. The insert itself
        /// gets only state, time and emptiness; the sheet is tied to the side through
        /// sp_SetOKSheet.
        /// </summary>
        public int AddImportedOKSheet (SqlTransaction sqlTrans, IJobInfo jobInfo,
            bool bIsFront, Sheet sheet)
        {
            if (sheet == null)
            {
                throw new ArgumentNullException("sheet");
            }
            if (sheet.GetState() != ESheetState.EOKSheet)
            {
                throw new ApplicationException(
                    String.Format("Invalid sheet type [{0}]", sheet.GetState()));
            }

            int iJobID = jobInfo.GetJobID();

            int iSheetSideID = ATSIIUtility.GetCurrentSheetSideID (jobInfo, bIsFront);

            SqlCommand commSheet = DBDataSourceHelper.CreateAndGetCommandInATransaction
                                       (m_connection, "sp_SheetInsertImportedOK", sqlTrans);
            commSheet.Parameters.AddWithValue ("@shState", sheet.GetState ());
            commSheet.Parameters.AddWithValue ("@shScanningDateTime", sheet.CreationTime);
            commSheet.Parameters.AddWithValue ("@shIsEmpty", sheet.IsEmpty());

            DBDataSourceHelper.AddRetValParamToCommand (commSheet);
            commSheet.ExecuteNonQuery ();

            int iSheetID = (int)commSheet.Parameters["@RetVal"].Value;

            // Puts the side into make-ready mode using the side ID resolved from jobInfo and the
            // flag, not anything stored on the sheet.
            UpdateIsMakeReadyMode(iSheetSideID, true, sqlTrans);

            SetOKSheetInDB(sqlTrans, iSheetSideID, iSheetID);

            // Passes true to request reflectances, but AddZones still clears the request if the
            // sheet has none.
            AddZones (sqlTrans, iJobID, sheet, iSheetID, true);

            return iSheetID;
        }

        /// <summary>
        /// Runs the check in a transaction of its own, committing after the read and rolling back
        /// if the read throws.
        /// </summary>
        public bool IsOKSheetImported (IJobInfo jobInfo, bool bIsFront)
        {
            SqlTransaction sqlTrans = m_connection.BeginTransaction();

            bool bIsImported;

            try
            {
                bIsImported = IsOKSheetImported(sqlTrans, jobInfo, bIsFront);

                sqlTrans.Commit();
            }
            catch
            {
                sqlTrans.Rollback ();
                throw;
            }

            return bIsImported;
        }

        /// <summary>
        /// Turns the side into its front/back flag and uses the self-contained overload.
        /// </summary>
        public bool IsOKSheetImported(IJobInfo jobInfo, IJobSheetSide sheetSide)
        {
            return IsOKSheetImported(jobInfo, sheetSide.IsSheetFront());
        }

        public bool IsOKSheetImported(SqlTransaction sqlTrans, IJobInfo jobInfo,
            IJobSheetSide sheetSide)
        {
            return IsOKSheetImported(sqlTrans, jobInfo, sheetSide.IsSheetFront());
        }

        public bool IsOKSheetImported (SqlTransaction sqlTrans, IJobInfo jobInfo, bool bIsFront)
        {
            int iSheetSideID = ATSIIUtility.GetCurrentSheetSideID (jobInfo, bIsFront);

            SqlCommand comm = DBDataSourceHelper.CreateAndGetCommand
                                  (m_connection, "sp_SelectIsOKSheetImported");
            comm.Transaction = sqlTrans;
            comm.Parameters.AddWithValue ("@ssID", iSheetSideID);
            DBDataSourceHelper.AddRetValParamToCommand(comm);

            comm.ExecuteNonQuery ();

            return Convert.ToBoolean((int)comm.Parameters["@RetVal"].Value);
        }

        /// <summary>
        /// Looks up the OK sheet ID in a transaction of its own, committing after the read and
        /// rolling back on failure.
        /// </summary>
        public int GetOKSheetID (IJobInfo jobInfo, bool bIsFront)
        {
            SqlTransaction sqlTrans = m_connection.BeginTransaction();

            int iSheetId;

            try
            {
                iSheetId = GetOKSheetID (sqlTrans, jobInfo, bIsFront);

                sqlTrans.Commit();
            }
            catch
            {
                sqlTrans.Rollback ();
                throw;
            }

            return iSheetId;
        }

        public int GetOKSheetID(IJobInfo jobInfo, IJobSheetSide sheetSide)
        {
            return GetOKSheetID(jobInfo, sheetSide.IsSheetFront());
        }

        public int GetOKSheetID(SqlTransaction trans, IJobInfo jobInfo, bool bIsFront)
        {
            int iSheetSideID = ATSIIUtility.GetCurrentSheetSideID(jobInfo, bIsFront);

            SqlCommand comm = DBDataSourceHelper.CreateAndGetCommand
                                (m_connection, "sp_SelectOKSheetID");
            comm.Transaction = trans;
            comm.Parameters.AddWithValue("@ssID", iSheetSideID);

            DBDataSourceHelper.AddRetValParamToCommand(comm);

            comm.ExecuteNonQuery();

            return (int)comm.Parameters["@RetVal"].Value;
        }

        public int GetOKSheetID(SqlTransaction trans, IJobInfo jobInfo, IJobSheetSide sheetSide)
        {
            return GetOKSheetID(trans, jobInfo, sheetSide.IsSheetFront());
        }

        /// <summary>
        /// Runs the OK-number and state updates in a transaction of its own, so either both persist
        /// or neither does.
        /// </summary>
        public void SetOKSheetNumber(IJobInfo jobInfo, IJobSheetSide sheetSide,
                                     int iOKSheetNumber,
                                     ArrayList sheets)
        {
            SqlTransaction trans = m_connection.BeginTransaction();
            try
            {
                SetOKSheetNumber (trans, jobInfo, sheetSide, iOKSheetNumber, sheets);
                trans.Commit();
            }
            catch
            {
                trans.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Sets the side's OK sheet number, then rewrites every sheet's state, numbering the sheets
        /// by list position as SetSheetModesInDB does.
        /// </summary>
        public void SetOKSheetNumber(SqlTransaction sqlTrans, IJobInfo jobInfo,
                                     IJobSheetSide sheetSide,
                                     int iOKSheetNumber,
                                     ArrayList sheets)
        {
            int iSheetSideID = ATSIIUtility.GetCurrentSheetSideID(jobInfo, sheetSide);
            SetOKSheetNumberInDB(sqlTrans, iSheetSideID, iOKSheetNumber);
            SetSheetModesInDB(sqlTrans, iSheetSideID, sheets);
        }

        /// <summary>
        /// Adds reflectance data to the side's already stored OK sheet, patch by patch. If the
        /// sheet already has any reflectances stored, it returns without writing, so a repeated
        /// call does not duplicate data. Patches are identified only by sheet ID and patch number,
        /// across all segments returned by GetAllZones.
        /// </summary>
        public void StoreOKSheetRefls(SqlTransaction sqlTrans, IJobInfo jobInfo,
                                      IJobSheetSide sheetSide, int iOKSheetNumber,
                                      Sheet okSheet)
        {
            int iOKSheetID = GetOKSheetID(sqlTrans, jobInfo, sheetSide);
            if (GetSheetHasStoredReflectances(sqlTrans, iOKSheetID))
            {
                // refls are already stored for this sheet - no need to update
                return;
            }

            foreach (ColorBar.MeasuredColorBarSegment segment in okSheet.GetAllZones())
            {
                for (int i = 0; i < segment.Count; i++)
                {
                    ColorBar.PatchMeasured patch = segment[i];
                    int iPatchNumber = patch.PatchNumber;
                    // Each call builds a new command, so this issues one procedure call per patch.
                    InsertColorSpectalData(sqlTrans, iOKSheetID, iPatchNumber, patch.MeasuredColorData.GetRefls());
                }
            }
        }

        /// <summary>
        /// Links the given sheet ID to the side as its OK sheet. It is virtual, so a subclass can
        /// replace how that link is stored.
        /// </summary>
        protected virtual void SetOKSheetInDB(SqlTransaction sqlTrans, int iSheetSideID, int iOkSheetID)
        {
            SqlCommand commSetOKSheet = DBDataSourceHelper.CreateAndGetCommand
                                            (m_connection, "sp_SetOKSheet");
            commSetOKSheet.Transaction = sqlTrans;

            commSetOKSheet.Parameters.AddWithValue ("@ssID", iSheetSideID);
            commSetOKSheet.Parameters.AddWithValue ("@shID", iOkSheetID);
            commSetOKSheet.ExecuteNonQuery ();
        }

        /// <summary>
        /// Writes the side's OK sheet number. It is virtual, like SetSheetModesInDB, which
        /// SetOKSheetNumber calls right after it.
        /// </summary>
        protected virtual void SetOKSheetNumberInDB(SqlTransaction sqlTrans, int iSheetSideID,
                                                    int iOKSheetNumber)
        {
            SqlCommand comm = DBDataSourceHelper.CreateAndGetCommand
                                  (m_connection, "sp_SetOKSheetNumber");
            comm.Transaction = sqlTrans;

            comm.Parameters.AddWithValue ("@ssID", iSheetSideID);
            comm.Parameters.AddWithValue ("@snNumber", iOKSheetNumber);
            comm.ExecuteNonQuery ();
        }

        /// <summary>
        /// Builds the delete-by-ID command for DeleteSheet, enlisted in the caller's transaction
        /// and prepared before it is returned.
        /// </summary>
        private SqlCommand PrepareDeleteSheetByID (SqlTransaction trans, int iJobID,
                                                              int iSheetID)
        {
            SqlCommand commDelete = DBDataSourceHelper.CreateAndGetCommand
                                        (m_connection, "sp_SheetDeleteByID");
            commDelete.Transaction = trans;

            commDelete.Parameters.AddWithValue("@jbID", iJobID);
            commDelete.Parameters.AddWithValue("@shID", iSheetID);
            commDelete.Prepare();

            return commDelete;
        }
        
        public int GetOKSheetNumber(int iJobId, bool bIsFront)
        {
            SqlCommand comm = DBDataSourceHelper.CreateAndGetCommand
                                  (m_connection, "sp_SelectOKSheetNumber");

            comm.Parameters.AddWithValue ("@jbID", iJobId);
            comm.Parameters.AddWithValue ("@isFront", bIsFront ? 1 : 0);
            return (int) comm.ExecuteScalar();
        }

        private bool GetSheetHasStoredReflectances(SqlTransaction sqlTrans, int iSheetID)
        {
            SqlCommand comm = DBDataSourceHelper.CreateAndGetCommand(m_connection,
                "sp_SelectNumberOfReflsForSheet");

            comm.Transaction = sqlTrans;
            
            DBDataSourceHelper.AddRetValParamToCommand(comm);
            
            comm.Parameters.AddWithValue("@sheetID", iSheetID);
            comm.ExecuteNonQuery();

            return ((int)comm.Parameters["@RetVal"].Value) > 0;
        }

        /// <summary>
        /// Writes one patch's reflectance array for the sheet. The reflectance parameters are first
        /// added by InitReflsParamsToParams and then filled from dRefls, the same pair of helper
        /// calls the color-data insert uses when reflectances are stored.
        /// </summary>
        private void InsertColorSpectalData (SqlTransaction sqlTrans, int iSheetID,
            int iPatchNumber, double[] dRefls)
        {
            SqlCommand comm = DBDataSourceHelper.CreateAndGetCommand(m_connection,
                "sp_MeasuredPatchInsertColorSpectalData");
            comm.Transaction = sqlTrans;

            comm.Parameters.AddWithValue("@sheetID", iSheetID);
            comm.Parameters.AddWithValue("@patchNumber", iPatchNumber);

            DBDataSourceHelper.InitReflsParamsToParams(comm.Parameters);
            DBDataSourceHelper.UpdateReflsParamToParams(comm.Parameters, dRefls);

            comm.ExecuteNonQuery();
        }

        /// <summary>
        /// Removes the stored spectral data of the side's OK sheet inside the caller's transaction,
        /// using the longer timeout of the bulk paths.
        /// </summary>
        public void DeleteColorSpectralDataForOKSheet(SqlTransaction sqlTrans, 
            IJobInfo jobInfo, IJobSheetSide sheetSide)
        {
            int iSheetSideId = ATSIIUtility.GetCurrentSheetSideID(jobInfo, sheetSide);

            SqlCommand cmdDelete = DBDataSourceHelper.CreateAndGetCommand
                (m_connection, "sp_ColorSpectralDataRemoveForOKSheet", SHEETS_COMMAND_TIMEOUT);
            cmdDelete.Transaction = sqlTrans;

            cmdDelete.Parameters.AddWithValue("@ssID", iSheetSideId);

            cmdDelete.ExecuteNonQuery();
        }

        #endregion Import OK Sheet

        #region Sheet

        /// <summary>
        /// Writes the memo of the sheet identified by side ID and sheet number inside the caller's
        /// transaction. The memo is bound with AddWithValue, so its SQL type is inferred from the
        /// string.
        /// </summary>
        public void SetSheetMemoInDB(SqlTransaction sqlTransaction, int iSheetSideID, string sheetMemo, int sheetNumber)
        {
            SqlCommand comm = DBDataSourceHelper.CreateAndGetCommand
                                  (m_connection, "sp_SetSheetMemo");
            comm.Transaction = sqlTransaction;

            comm.Parameters.AddWithValue("@ssID", iSheetSideID);
            comm.Parameters.AddWithValue("@snNumber", sheetNumber);
            comm.Parameters.AddWithValue("@shMemo", sheetMemo);
            comm.ExecuteNonQuery();
        }
        #endregion
    }
}
