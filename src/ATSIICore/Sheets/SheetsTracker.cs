using System;
using System.Data.SqlClient;
using AlraLio.Utility.DB;
using ATSIICore.Jobs;

namespace ATSIICore.Sheets
{
	/// <summary>   Class that tracks sheets. </summary>
	public class SheetsTracker 
	{        
        /// <summary>
        /// Sentinel stored in m_iCurrentOKSheetNumber when no OK sheet exists; IsOKSheet checks it
        /// first so no sheet number ever matches it.
        /// </summary>
        private const int NO_CURRENT_OK_SHEET = -2; // used to indicate current ok sheet not set.
        
        private readonly SheetsDataSourceFactory m_sheetsDataSourceFactory;
        private SheetStateController m_sheetStateController;
        private SheetsModel m_sheetsModel;
        private IJobSheetSide m_jobSheetSide;
        private IOkSheetBusinessLogic       m_okSheetBusinessLogic;
        private IJobInfo                    m_jobInfo;
        private bool m_bInitialized;
        /// <summary>
        /// One-based number of the OK sheet as last read from the state controller; refreshed by
        /// UpdateOkSheetNumberForTracker after each change, so it can lag the controller between
        /// those calls.
        /// </summary>
        private int                         m_iCurrentOKSheetNumber;

        private IDBSheetsDataSource m_sheetsDataSource;
        /// <summary>
        /// Every transaction in this class is begun on this one connection, so it must already be
        /// open before any database method is called.
        /// </summary>
        private readonly SqlConnection m_connection;
        
        /// <summary>   Constructor. </summary>
		/// <param name="connection"> Database connection used if creates db sheets data sources. </param>
        /// <param name="sheetsDataSourceFactory"> who creates data sources for sheets </param>
        internal SheetsTracker(SqlConnection connection, SheetsDataSourceFactory sheetsDataSourceFactory)
        {            if (connection == null)
            {
                throw new ArgumentNullException("connection");
            }
            if (sheetsDataSourceFactory == null)
            {
                throw new ArgumentNullException("sheetsDataSourceFactory");
            }
            
            m_connection = connection;
            m_sheetsDataSourceFactory = sheetsDataSourceFactory;
		}

	    /// <summary>
	    /// Leaves the connection and factory null, so only overrides that avoid the database can be
	    /// used on an instance built this way.
	    /// </summary>
	    protected SheetsTracker()
	    {
            // used for testing to create mock
	    }
        
        /// <summary> Reinitialize class for each job. </summary>
        public void ReInit(SheetStateController sheetStateController, IOkSheetBusinessLogic okSheetBusinessLogic,
                            SheetsModel sheetsModel, IJobSheetSide jobSheetSide, IJobInfo jobInfo)
        {
            // Cleared first so a throw on a null argument leaves the tracker marked uninitialized
            // rather than half set up with the previous job.
            m_bInitialized = false;
            if (sheetStateController == null)
            {
                throw new ArgumentNullException("sheetStateController");
            }
            if (jobSheetSide == null)
            {
                throw new ArgumentNullException("jobSheetSide");
            }
            if (okSheetBusinessLogic == null)
            {
                throw new ArgumentNullException("okSheetBusinessLogic");
            }
            if (sheetsModel == null)
            {
                throw new ArgumentNullException("sheetsModel");
            }
            if (jobInfo == null)
            {
                throw new ArgumentNullException("jobInfo");
            }
            m_sheetStateController = sheetStateController;
            m_jobSheetSide = jobSheetSide;
            m_okSheetBusinessLogic = okSheetBusinessLogic;
            m_jobInfo = jobInfo;
            m_sheetsModel = sheetsModel;
            m_bInitialized = true;
            // Must run after m_bInitialized is set, because HasOkSheet throws while the flag is
            // false.
            UpdateOkSheetNumberForTracker();
        }

        /// <summary> Tells whether there is an ok sheet present </summary>
		/// <returns>Returns true if there's an ok sheet defined, false if there's no ok sheet.
		/// </returns>
        public virtual bool HasOkSheet()
        {
            if (!m_bInitialized)
            {
                throw new ApplicationException("SheetsTracker not initialized.");
            }
            return m_sheetStateController.HasOKSheet();
        }

        /// <summary> Gets the ok sheet number. </summary>
		/// <returns>Returns the sheet number of the OK sheet                      
		/// </returns>
        public virtual int GetOkSheetNumber()
        {
            if (!HasOkSheet())
            {
                throw new ApplicationException("Ok sheet number not set.");
            }
            // The state controller keeps a zero-based index; callers see a one-based number, e.g.
            // index 2 becomes sheet 3.
            return m_sheetStateController.GetOKSheetIndex() + 1;
        }


		/// <summary> Sets the given sheet as an ok sheet and ensures no other sheet is an ok sheet </summary>
		/// <param name="iSheetNumber"> the (one-based) sheet number</param>
        /// <exception cref="DBConnectionException">Database connection broken</exception>
        public virtual void SetAsOkSheet(int iSheetNumber)
        {
            if (!m_bInitialized)
            {
                throw new ApplicationException("SheetsTracker not initialized.");
            }

            // Spectral data of the old OK sheet is removed only when the OK sheet actually
            // changes; setting the same sheet again keeps it.
            if (m_sheetStateController.GetOKSheetIndex() + 1 != iSheetNumber)
            {
                // Runs in its own transaction, separate from the one in SetAsOkSheetInDB, so a
                // later failure does not bring the deleted data back.
                DeleteColorSpectralDataForOKSheet();
            }
            // Memory is updated before the database; if SetAsOkSheetInDB throws, the in-memory OK
            // sheet has already changed.
            m_sheetStateController.SetSheetAsOKSheet(iSheetNumber - 1, false);
            m_okSheetBusinessLogic.SetCurrentSheetAsOKSheet();
            SetAsOkSheetInDB(iSheetNumber);
            // Refreshes the cached number last so IsOKSheet matches the new state only after both
            // memory and database were updated.
            UpdateOkSheetNumberForTracker();
        }

        /// <summary>
        /// Updates the tracked ok sheet number.    
        /// </summary>
		public void UpdateOkSheetNumberForTracker()
		{
			if(HasOkSheet())
			{
				m_iCurrentOKSheetNumber = GetOkSheetNumber();
			}
			else
			{
				m_iCurrentOKSheetNumber = NO_CURRENT_OK_SHEET;
			}
		}

		/// <summary> Checks whether the given sheet number is an OK sheet number. If so, notifies the ok sheet
		/// business logic that the ok sheet was deleted </summary> 
		/// <param name="iSheetNumber"> the this sheetnumber being deleted </param>
		public virtual void UpdateTarTolsWrapperForSheetDeleted(int iSheetNumber) 
		{
			// Compares against the cached number, so this must be called before the cache is
			// refreshed after the deletion.
			if (IsOKSheet(iSheetNumber))
			{
				// No current ok sheet and update the state
                m_okSheetBusinessLogic.OKSheetDeleted();
			}
		}

		/// <summary> deletes an internally stored sheet number </summary>
		/// <param name="iSheetNumber"> the sheetnumber being deleted </param>
		/// <param name="bUpdateSheetNumbers"> parameter used during aggregate sheet deletion. When aggregate deletion in process,
		/// TOs don't have to be updated because the TOs have been previously deleted </param>
        /// <exception cref="DBConnectionException">Database connection broken</exception>
		public virtual void DeleteSheetNumber(int iSheetNumber, bool bUpdateSheetNumbers)
        {
            if (!m_bInitialized)
            {
                throw new ApplicationException("SheetsTracker not initialized.");
            }

            // All database deletions for the sheet share one transaction, so a failure partway
            // rolls all of them back.
            SqlTransaction sqlTrans = m_connection.BeginTransaction();
            try
            {
                DeleteSheetNumber(sqlTrans, iSheetNumber, bUpdateSheetNumbers);
                sqlTrans.Commit();
			}
			catch(Exception)
			{
                sqlTrans.Rollback();
                throw;
			}
            // Reached only after a successful commit; on failure the cached OK sheet number stays
            // as it was.
            UpdateOkSheetNumberForTracker();
        }

        /// <summary>
        /// Turns off In Memory Sheet Measurements
        /// There Is No Need To Update DB With Average Calculated Items Since We Came Into This Mode From A Refresh Mode
        /// </summary>
        public void UpdateSheetInMemoryOnKeysOnOffStatusChange(InkWellKeyStatusTracker inkWellKeyStatusTracker, Sheet currentSheet)
        {
            if (inkWellKeyStatusTracker == null)
                throw new ArgumentNullException("inkWellKeyStatusTracker");
            if (currentSheet == null)
                throw new ArgumentNullException("currentSheet");
            // Averages are reset before the sheet recomputes its in-memory values so no stale
            // averages are mixed in.
            m_sheetsModel.ResetAverageCalculatedItems();
            currentSheet.UpdateInMemoryOnKeysOnOffStatusChange(inkWellKeyStatusTracker);
        }

        /// <summary>
        /// Tells whether the sheet tracker is in the front sheet or backside.
        /// </summary>
        /// <returns>
        /// Whether the sheet tracker is in the front sheet or backside.
        /// </returns>
        public bool IsSheetFront()
        {
            return m_jobSheetSide.IsSheetFront();
        }

		/// <summary>
		/// Updates Final Values for intermediate Zones
		/// </summary>
        public void UpdateSheetInDBOnKeysOnOffStatusChange(Sheet currentSheet)
        {
            m_sheetsModel.OnUpdateKeysOnOffStatusChange(currentSheet);
        }

        /// <summary> set the sheet mode of a particular sheetnumber</summary>
        /// <param name="eSheetState"> the sheet state to set</param>
		/// <param name="iSheetNumber"> the sheet number concerned</param>
        /// <exception cref="DBConnectionException">Database connection broken</exception>
        public virtual void SetSheetMode(ESheetState eSheetState, int iSheetNumber)
		{
            // The OK sheet check below reads the cached number, which still reflects the state
            // before this change.
            SqlTransaction sqlTrans = m_connection.BeginTransaction();
			try
			{  
				// if the passed in sheet state is not OKSheet and the memory sheet state is OKSheet, then we are taking away sheet as
				// ok sheet. Sheet as ok sheet reflectance data should be deleted
				if(IsOKSheet(iSheetNumber) && eSheetState != ESheetState.EOKSheet)
				{
					// Uses the same transaction as the status update, so both are committed or
					// rolled back together.
					DeleteColorSpectralDataForOKSheet(sqlTrans);
				}
				// update the state of the sheet in the DB
				UpdateOKSheetStatusInDB(sqlTrans, eSheetState, iSheetNumber); 				
				
				sqlTrans.Commit();

				// Runs after the commit; IsOKSheet still sees the old cache, so the business logic
				// is told only when the previous OK sheet loses that state.
				UpdateTarTolsWrapperForSheetDeleted(iSheetNumber);				
				// Setting a sheet as OK opens further transactions of its own, so it has to follow
				// the commit of this one.
				SetSheetModeInMemory(eSheetState, iSheetNumber);
			}
			catch (Exception)
			{
				// Rolling back after Commit has succeeded throws, so an exception from the two
				// calls after the commit surfaces as that rollback error.
				sqlTrans.Rollback();
                throw;                
			}
		}

        public virtual void SetSheetMemo(string sheetMemo, int sheetNumber)
        {
            SqlTransaction sqlTrans = m_connection.BeginTransaction();
            try
            {
                // The sheet side ID is taken from the current job and side, so the memo goes to
                // the sheet on the side being tracked.
                GetSheetsDataSource().SetSheetMemoInDB(sqlTrans, ATSIIUtility.GetCurrentSheetSideID(m_jobInfo, m_jobSheetSide), sheetMemo, sheetNumber);
                sqlTrans.Commit();
            }
            catch
            {
                sqlTrans.Rollback();
                throw;
            }
        }

		/// <summary> conditionally sets a sheet mode in memory </summary>
        /// <param name="eSheetState"> the sheet state to set</param>
		/// <param name="iSheetNumber"> the sheet number concerned</param>
		private void SetSheetModeInMemory(ESheetState eSheetState, int iSheetNumber)
		{
			
			// Only the OK state needs in-memory handling here; other states were already written
			// to the database.
			if (eSheetState == ESheetState.EOKSheet)
			{
			    SetAsOkSheet(iSheetNumber);
			}  
		}

		/// <summary> update the okSheet status in DB </summary>
        /// <param name="sqlTrans">SQL transaction</param>
        /// <param name="eSheetState"> the sheet state to set</param>
        /// <param name="iSheetNumber"> the sheet number concerned</param>
        private void UpdateOKSheetStatusInDB(SqlTransaction sqlTrans, ESheetState eSheetState, int iSheetNumber)
		{
			GetSheetsDataSource().SetSheetModeInDB(sqlTrans, ATSIIUtility.GetCurrentSheetSideID(m_jobInfo, m_jobSheetSide), 
                eSheetState, iSheetNumber);
		}
		
		/// <summary> determines whether the passed in sheetnumber is an OKSheet</summary>
		/// <param name="iSheetNumber"> sheetnumber to check</param>
		private bool IsOKSheet(int iSheetNumber)
		{
			return ((m_iCurrentOKSheetNumber != NO_CURRENT_OK_SHEET) && (iSheetNumber == m_iCurrentOKSheetNumber));
        }        
        
        /// <summary>
        /// returns true if current OK sheet is imported OK sheet
        /// </summary>
        private bool IsImportedOKSheet(SqlTransaction trans, int iSheetNumber)
        {
            // The cheap in-memory check runs first, so the database is queried only when the sheet
            // is the current OK sheet.
            return IsOKSheet(iSheetNumber) && GetSheetsDataSource().IsOKSheetImported(trans, m_jobInfo, m_jobSheetSide);
        }
      
		/// <summary> deletes a sheet related information from the DB as well as internal memory </summary>
        /// <param name="iSheetNumber"> sheetnumber to check</param>
		/// <param name="bUpdateSheetNumbers"> indicates whether sheet numbers have to be updated</param>
		private void DeleteSheetNumber(SqlTransaction trans, int iSheetNumber, bool bUpdateSheetNumbers)
		{
            // Spectral data is removed before the sheet row itself, while the sheet is still the
            // OK sheet.
            if (IsOKSheet(iSheetNumber))
			{
				DeleteColorSpectralDataForOKSheet(trans);
            }
            // if deleted sheet is an imported sheet, imported sheet is deleted
            if (IsImportedOKSheet(trans, iSheetNumber))
            {
                // An imported OK sheet is found by its own ID rather than by sheet number, so it
                // is deleted by ID.
                int okSheetID = GetSheetsDataSource().GetOKSheetID(trans, m_jobInfo, m_jobSheetSide);
                GetSheetsDataSource().DeleteSheet(trans, m_jobInfo.GetJobID(), okSheetID);
            }
            else
			{
                GetSheetsDataSource().DeleteSheet(trans, m_jobInfo, m_jobSheetSide, iSheetNumber);
            }
            // updates the sheet numbers if one sheet has been deleted
			if (bUpdateSheetNumbers)
			{
                // Renumbers the sheets after the deleted one on this side.
                GetSheetsDataSource().UpdateSheetNumbers(trans, m_jobInfo, m_jobSheetSide.IsSheetFront(), iSheetNumber);
                // A perfecting job prints both sides, so the opposite side is renumbered too to
                // keep both sides in step.
                if (m_jobSheetSide.IsPerfecting())
                {
                    GetSheetsDataSource().UpdateSheetNumbers(trans, m_jobInfo, !m_jobSheetSide.IsSheetFront(), iSheetNumber);
                }
            }
            // Still true here because the cached number is refreshed only after the transaction
            // commits.
            if (IsOKSheet(iSheetNumber))
            {
                // Setting All Other Sheets In This Session As Non-OK And Resetting Average Calculations To Delete Intermediate Zones
                GetSheetsDataSource().SetSheetModes(trans, m_jobInfo, m_jobSheetSide, m_sheetsModel.GetSheets(m_jobSheetSide.IsSheetFront()));
            }
		}

        /// <summary>
        /// Virtual so tests can replace transaction handling without a real connection.
        /// </summary>
        protected virtual SqlTransaction BeginTransaction()
        {
        	return m_connection.BeginTransaction();
        }

        protected virtual void CommitTransaction(SqlTransaction sqlTrans)
        {
        	sqlTrans.Commit();
        }

        protected virtual void RollbackTransaction(SqlTransaction sqlTrans)
        {
        	sqlTrans.Rollback();
        }

		/// <summary> sets an Sheet as OK sheet in DB as well as in internal memory </summary>
        /// <param name="iSheetNumber">sheetnumber to set as OK sheet</param>
        /// <exception cref="DBConnectionException">Database connection broken</exception>
        protected virtual void SetAsOkSheetInDB(int iSheetNumber)
        {
            SqlTransaction sqlTrans = BeginTransaction();
            try
            {
                // Runs the imported-sheet cleanup, number update and reflectance storage inside
                // one transaction.
                SetAsOkSheetInDB(sqlTrans, iSheetNumber);
                CommitTransaction(sqlTrans);
            }
            catch
            {
                RollbackTransaction(sqlTrans);
                throw;
            }
        }

        private void SetAsOkSheetInDB(SqlTransaction sqlTrans, int iSheetNumber)
		{
            IDBSheetsDataSource ds = GetSheetsDataSource();

            // if imported sheet is OK sheet, imported OK Sheet (with ok sheet id -1) must be deleted first, and then set ok sheet
            if (ds.IsOKSheetImported(sqlTrans, m_jobInfo, m_jobSheetSide)) 
            {
                int okSheetID = ds.GetOKSheetID(sqlTrans, m_jobInfo, m_jobSheetSide);
                ds.DeleteSheet(sqlTrans, m_jobInfo.GetJobID(), okSheetID);
                // Clears the imported flag in memory only; this is not part of the transaction and
                // stays cleared if it rolls back.
                SetImportedIfRealOKSheetSet(iSheetNumber);
            }
            ds.SetOKSheetNumber(sqlTrans, m_jobInfo, m_jobSheetSide, iSheetNumber, m_sheetsModel.GetSheets(m_jobSheetSide.IsSheetFront()));

            // GetSheet takes a zero-based index, so the one-based sheet number is reduced by one.
            Sheet okSheet = m_sheetsModel.GetSheet(iSheetNumber - 1);
            // Reflectances are stored only when the sheet has them in memory; otherwise only the
            // OK number is written.
            if ((okSheet != null) && (okSheet.IsReflsAvailable()))
            {
                ds.StoreOKSheetRefls(sqlTrans, m_jobInfo, m_jobSheetSide, iSheetNumber, okSheet);
            }
		}

		/// <summary> deletes the Reflectance information for the OK sheet in DB as well as in internal memory </summary>
        protected virtual void DeleteColorSpectralDataForOKSheet()
        {
            SqlTransaction sqlTrans = m_connection.BeginTransaction();
            try
            {
                DeleteColorSpectralDataForOKSheet(sqlTrans);
                sqlTrans.Commit();
            }
            catch
            {
                sqlTrans.Rollback();
                throw;
            }
        }

        /// <summary> deletes the Reflectance information for the OK sheet in DB as well as in internal memory </summary>
        /// <param name="sqlTrans">SQL transaction</param>
        private void DeleteColorSpectralDataForOKSheet(SqlTransaction sqlTrans)
		{
            GetSheetsDataSource().DeleteColorSpectralDataForOKSheet(sqlTrans, m_jobInfo, m_jobSheetSide);
		}

        /// <summary>
        /// Sheet number 0 stands for the imported OK sheet, so only a real sheet (1 or higher)
        /// clears the imported flag.
        /// </summary>
        private void SetImportedIfRealOKSheetSet(int iSheetNumber)
        {
            // this is due to the fact that currently ok sheet can be set from 0 to chart on fly measurement view
            // where sheet 0 indicates imported ok sheet.

            const int IMPORTED_OK_SHEET_NB = 0;
            if (iSheetNumber > IMPORTED_OK_SHEET_NB)
            {
                m_sheetsModel.SetImported(false);
            }
        }

        /// <summary>
        /// Created on first use and then reused, so every call in this tracker works on the same
        /// data source.
        /// </summary>
        protected virtual IDBSheetsDataSource GetSheetsDataSource()
        {
            if (m_sheetsDataSource == null)
            {
                m_sheetsDataSource = m_sheetsDataSourceFactory.CreateDBSheetsDataSource();    
            }
            
            return m_sheetsDataSource;
        }

	}
}
