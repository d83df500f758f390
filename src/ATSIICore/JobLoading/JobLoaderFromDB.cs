/*
 * Builds Job objects from the SQL Server database, either fresh from a project template or by
 * reloading a stored job with its sheets, zones, measured patches, ink key states and target
 * tolerances. CreateJob builds a job from the template, validates and uploads it, then reloads it
 * through LoadExistingJob, so callers always get the database-backed copy. Every load runs through
 * LoadJobFromCurrent, which sets mode, polarization and key states before any sheet is read,
 * because sheet loading reads those values. All queries share the single connection from
 * DataBaseConnectionSingleton, so each reader is fully drained and disposed before the next
 * command runs.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using ATSIICore.Jobs;
using ATSIICore.Measurement.Capricorn;
using ATSIICore.Sheets;
using ATSIICore.TargetTolerance;
using ATSIICore.Util;
using ColorBar;
using JobData;
using ProjectLibrary;
using PressInterface;
using AlraLio.ColorEnumerations;
using AlraLio.Utility;
using AlraLio.Utility.DB;

namespace ATSIICore.JobLoading
{
	/// <summary>
	/// Summary description for JobLoaderFromDB.
	/// </summary>
	public class JobLoaderFromDB : JobLoader
	{
		/// <summary>
		/// Builds the sheet data source used to detect and locate imported OK sheets.
		/// </summary>
		private readonly SheetsDataSourceFactory m_sheetsDataSourceFactory;
		/// <summary>
		/// Builds the job data sources used for the density-only flag, sheet length, locking and
		/// polarized mode.
		/// </summary>
		private readonly JobDataSourceFactory m_jobDataSourceFactory;
		/// <summary>
		/// Runs on every template job before upload, so an invalid job never reaches the database.
		/// </summary>
		private readonly JobValidator m_jobValidator;
		/// <summary>
		/// Only its ink-bump flag is read, when a job is created from a project template.
		/// </summary>
		private readonly IInkShiftOptions m_inkShiftOptions;

		/// <summary>
		/// Constructor
		/// </summary>
		public JobLoaderFromDB( JobValidator jobValidator, IInkShiftOptions inkShiftOptions )
		{
			// The validator and options come from the caller; the two factories are created here
			// and live as long as the loader.
			m_jobValidator = jobValidator;
			m_inkShiftOptions = inkShiftOptions;
			m_sheetsDataSourceFactory = new SheetsDataSourceFactory();
			m_jobDataSourceFactory = new JobDataSourceFactory();
		}

		/// <summary>
		/// Create a job from a project
		/// </summary>
		public override Job CreateJob( string strProject, string strNewProjectName, string strJobName, bool bIsAppDensityOnlyMode, 
			EApplicationType applicationType, IConfigurationSettings configurationSettings, IInstrumentOpticsType opticsType,
			PressToolOptionsFromIniFile pressToolIniFile, ATS2IniFile ats2INIFile )
		{
			// Step one of three: build an in-memory job from the template, with the new project
			// name if one is given.
			Job job = CreateJobFromProject( strProject, strNewProjectName, bIsAppDensityOnlyMode, applicationType, configurationSettings, opticsType,
				pressToolIniFile, ats2INIFile );
			// The job name is set after creation and before upload, so the name stored by the
			// uploader is strJobName.
			job.SetJobName( strJobName );
			// UploadJob validates first, so a job that fails validation throws here and nothing is
			// loaded.
			UploadJob( job, configurationSettings, pressToolIniFile, ats2INIFile);
			// Reloads by project and job name instead of returning the in-memory job, so the
			// result carries database IDs and the job lock that LoadExistingJob takes.
			return LoadExistingJob( job.GetProjectName(), job.GetJobName(), bIsAppDensityOnlyMode, applicationType, configurationSettings, opticsType,
				pressToolIniFile, ats2INIFile );
		}

		/// <summary>
		/// upload a job.
		/// </summary>
		public override void UploadJob( Job templateJob, IConfigurationSettings configurationSettings,
			PressToolOptionsFromIniFile pressToolIniFile, ATS2IniFile ats2INIFile )
		{
			// Validation comes before the uploader is built, so a failing job leaves the database
			// unchanged.
			m_jobValidator.Validate( templateJob );
			// A new uploader is made per call from the same settings and ini files the loader
			// receives.
			IJobUploader uploader = new JobUploaderToDB( configurationSettings, pressToolIniFile, ats2INIFile );
			uploader.Upload( templateJob );
		}

		/// <summary>
		/// Load an existing job.
		/// </summary>
		public override Job LoadExistingJob( string strProject, string strJobName, bool bIsAppDensityOnlyMode,
			EApplicationType applicationType, IConfigurationSettings configurationSettings, IInstrumentOpticsType opticsType,
			PressToolOptionsFromIniFile pressToolIniFile, ATS2IniFile ats2INIFile )
		{
			// Flags: lock the job, extract zones for every sheet, and skip zone averages for OK
			// sheets; the imported OK sheet still gets its averages inside LoadSheetsForAJob.
			Job job = LoadJobFromCurrent( strProject, strJobName, true, bIsAppDensityOnlyMode, true, false, applicationType, configurationSettings, opticsType,
				pressToolIniFile, ats2INIFile );
			// Target tolerances come last, because LoadTarTols needs the job ID and wide tolerance
			// factors that the load has set.
			LoadTarTols( job );

			return job;
		}

		/// <summary>
		/// Load a run again job.
		/// </summary>
		public override Job LoadRunAgainJob( string strProject, string strJobName, string strRunAgainInProjectName, string strRunAgainJobName,
			bool bIsAppDensityOnlyMode, EApplicationType applicationType, IConfigurationSettings configurationSettings, IInstrumentOpticsType opticsType,
			PressToolOptionsFromIniFile pressToolIniFile, ATS2IniFile ats2INIFile )
		{
			// Loads the source job without locking it, extracts zones only for OK sheets and reads
			// zone averages for those OK sheets, since only the OK sheets move into the new job.
			Job job = LoadJobFromCurrent( strProject, strJobName, false, bIsAppDensityOnlyMode, false, true, applicationType, configurationSettings, opticsType,
				pressToolIniFile, ats2INIFile );
			// Both OK sheets are captured before RemoveAllSheets; afterwards the sheets model
			// would no longer hold them.
			Sheet oFrontOKSheet = job.GetSheetsModelVisitor().GetOKSheet( true );
			Sheet oBackOKSheet = job.GetSheetsModelVisitor().GetOKSheet( false );
			// Every measured sheet is dropped, so the new job starts with no sheets and only the
			// OK sheets carry over through the uploader.
			job.GetSheetsModelVisitor().RemoveAllSheets();
			job.SetJobName( strRunAgainJobName );
			// Name and project are switched to the target before upload, so the uploader writes
			// the copy under the new names.
			job.Project = strRunAgainInProjectName;

			JobUploaderToDBFromCurrent jobUploader = new JobUploaderToDBFromCurrent( configurationSettings, pressToolIniFile, ats2INIFile );
			// The captured OK sheets go to the uploader separately; either may be null when the
			// source side had no OK sheet.
			jobUploader.Upload( job, oFrontOKSheet, oBackOKSheet );
			// Reads back the OK sheet for the job as it stands after the upload, front side first,
			// without zone averages.
			LoadImportedOKSheetForAJob( job, true, false, applicationType == EApplicationType.EASYTRAX );
			// Only a JobPerfecting has a back side, so only then is the back OK sheet loaded.
			if( job as JobPerfecting != null )
			{
				LoadImportedOKSheetForAJob( job, false, false, applicationType == EApplicationType.EASYTRAX );
			}
			// Tolerances are read for the job after upload, so they are those stored for the new
			// copy.
			LoadTarTols( job );

			return job;
		}

		/// <summary>
		/// Create a job from project.  Read data from project tables.
		/// </summary>
		protected virtual Job CreateJobFromProject( string strProject, string strNewProjectName, bool bIsAppDensityOnlyMode, 
			EApplicationType applicationType, IConfigurationSettings configurationSettings, IInstrumentOpticsType opticsType,
			PressToolOptionsFromIniFile pressToolIniFile, ATS2IniFile ats2INIFile)
		{
			// A fresh factory is made per call; only its template data source is used here.
			ProjectDataSourceFactory dsf = new ProjectDataSourceFactory();

			// The cast assumes the factory returns a DBProjectDataSource; any other type throws
			// InvalidCastException.
			DBProjectDataSource templateProjectDataSource = (DBProjectDataSource)dsf.CreateTemplateProjectDataSource( configurationSettings, pressToolIniFile, ats2INIFile );
			// The ink-bump flag comes from the ink shift options, with
			// ApplicationOptions.IsBelrero() as its argument.
			Job job = templateProjectDataSource.CreateJobFromProject( strProject, strNewProjectName, new DBTemplatePressLoader(), 
				LoadUseDensityOnlyDuringMakeReady( strProject ), bIsAppDensityOnlyMode, m_inkShiftOptions.GetInkBumpEnabled(ApplicationOptions.IsBelrero()), applicationType, opticsType );

			// A new job always starts center-aligned with an offset of 0.0, whatever the template
			// holds.
			job.SetPressSheetAlignment( ESheetAlignment.ESheetLay_CENTER, 0.0 );

			return job;
		}

		/// <summary>
		/// Load a job from Current, the default method of loading a job we have.
		/// </summary>
		private Job LoadJobFromCurrent( string strProjectName, string strJobName, bool bLock, bool bIsDensityMode,
			bool bExtractZonesForAllSheets, bool bLoadZoneAveragesForOKSheet,
			EApplicationType applicationType, IConfigurationSettings configurationSettings, IInstrumentOpticsType opticsType,
			PressToolOptionsFromIniFile pressToolIniFile, ATS2IniFile ats2INIFile)
		{
			// The job list only serves to turn the job name and project into a database job ID.
			ATSIICore.JobList.JobListFactory jlFactory = new ATSIICore.JobList.JobListFactory();
			ATSIICore.JobList.JobListFromDB jobList = jlFactory.CreateJobListFromDB();

			ProjectDataSourceFactory dsf = new ProjectDataSourceFactory();
			// This ID keys every later query: data sources, the current press loader, density flag
			// and sheet length.
			int iJobID = jobList.GetJobIDForJobName( strJobName, strProjectName );

			// These tables start empty and go into CreateCurrentProjectDataSource along with the
			// job ID.
			Hashtable hashInksUsed = new Hashtable();
			Hashtable hashSubstrate = new Hashtable();

			DBProjectDataSource dbProjectDataSource = dsf.CreateCurrentProjectDataSource( strJobName, iJobID, -1, hashInksUsed, hashSubstrate, configurationSettings, pressToolIniFile, ats2INIFile );
			DBJobDataSource dbJobDataSource = m_jobDataSourceFactory.CreateDBJobDataSource();
			// The stored density-only flag is passed into job creation and then checked against
			// the caller's mode below.
			bool bIsJobDensityOnly = dbJobDataSource.IsJobDensityOnlyJob( iJobID );
			double dJobSheetLength = dbJobDataSource.GetJobSheetLength( iJobID );

			// The project name is passed as both source and new name, so the reloaded job keeps
			// its stored project.
			Job job = dbProjectDataSource.CreateJobFromProject( strProjectName, strProjectName, new DBCurrentPressLoader( iJobID ), 
				                LoadUseDensityOnlyDuringMakeReady( strProjectName ), bIsJobDensityOnly, false, dJobSheetLength,applicationType,opticsType  );

			// A spectral job in a density-only application is refused; this check comes before the
			// lock, so a refused job is never locked.
			if( bIsDensityMode && !job.DensityOnlyJob )
			{
				throw new ApplicationException( ResourceBundleATSIICore.GetResourceBundle().GetString( 
					"Cannot load a job that contains spectral measurement data with a density version of software." ) );
			}
			// The reverse case: a density-only job in a spectral application is refused as well.
			if( !bIsDensityMode && job.DensityOnlyJob )
			{
				throw new ApplicationException( ResourceBundleATSIICore.GetResourceBundle().GetString( 
					"Cannot load a job that only contains density data with a spectral version of software." ) );
			}

			// Only LoadExistingJob asks for a lock; a run-again load reads its source job without
			// locking it.
			if( bLock )
			{
				dbJobDataSource.LockJob( job );
			}
			// Mode, polarization and key states must be set before sheets load:
			// ExtractZonesForASheet reads job.IsPolarized and each sheet's patch enabler reads the
			// key status tracker.
			LoadCurrentModeForAJob( job );
			LoadPolarizedModeForAJob( job );
			LoadKeysOnOffStatusForAJob( job );
			// The front side always loads; sheet side index 0 is the front.
			LoadSheetsForAJob( job, true, bExtractZonesForAllSheets, bLoadZoneAveragesForOKSheet, applicationType == EApplicationType.EASYTRAX );
			if( job as JobPerfecting != null )
			{
				// The back side, sheet side index 1, loads only for a JobPerfecting.
				LoadSheetsForAJob( job, false, bExtractZonesForAllSheets, bLoadZoneAveragesForOKSheet, applicationType == EApplicationType.EASYTRAX );
			}

			return job;
		}

		/// <summary>
		/// Make sure each job have its own ink well key status tracker and its own keys on off status.
		/// This needs job properly loaded.
		/// </summary>
		private void LoadKeysOnOffStatusForAJob( Job job )
		{
			// The shared connection; ExtractKeysOnOff runs one reader at a time on it.
			SqlConnection connection = DataBaseConnectionSingleton.GetSqlConnection();
			// Index 0 is the front sheet side and index 1 the back, as in LoadSheetsForAJob.
			int[] iaSheetSideID = job.GetSheetSideIDs();

			// A new tracker built from the press zone count and the ink wells supplies the
			// starting array of key states, indexed [ink well][zone].
			InkWellKeyStatusTracker tracker = new InkWellKeyStatusTracker( job.Press.ZoneCount, job.GetInkWellsInterface() );
			// The array is cloned so the rows read next are written into a copy and not into the
			// template tracker.
			bool[][] keysOnOffStatus = (bool[][])( tracker.GetInkKeyStatus().Clone() );
			
			// Only keys listed as off in the database are changed; every other key keeps its
			// starting value.
			ExtractKeysOnOff( connection, iaSheetSideID[0], ref keysOnOffStatus );
			job.GetInkWellKeyStatusTracker().SetInkKeyStatus( keysOnOffStatus );

			// The back side starts from a fresh clone, so the front side's off keys do not carry
			// over.
			if( job as JobPerfecting != null )
			{
				keysOnOffStatus = (bool[][])( tracker.GetInkKeyStatus().Clone() );
				ExtractKeysOnOff( connection, iaSheetSideID[1], ref keysOnOffStatus );
				((JobPerfecting)job).GetInkWellKeyStatusTracker( false ).SetInkKeyStatus( keysOnOffStatus );
			}
		}

		/// <summary>
		/// Get color IDs.
		/// </summary>
		public static Hashtable GetColorIDs( SqlCommand command )
		{
			// The reader is disposed before the method returns, which frees the shared connection
			// for the next command.
			using( SqlDataReader reader = command.ExecuteReader() )
			{
				// Maps coID to coName; a repeated coID overwrites the earlier name, and no rows
				// give an empty table.
				Hashtable hashColorIDs = new Hashtable();
				if( reader != null )
				{
					while( reader.Read() )
					{
						hashColorIDs[reader.GetInt32( reader.GetOrdinal( "coID" ) )] = reader.GetString( reader.GetOrdinal( "coName" ) );
					}
				}
				return hashColorIDs;
			}
		}

		/// <summary>
		/// Reads tolerances for each color in hashColors and adds them to ttWrapper on the given
		/// side; an empty table adds nothing.
		/// </summary>
		private static void SetTarTolToTarTolWrapper( SqlConnection connection, IDictionary hashColors, TarTolsWrapper ttWrapper, bool bFront )
		{
			// Runs one stored-procedure call per color; each reader closes before the next
			// command, so a single connection is enough.
			IEnumerator keys = hashColors.Keys.GetEnumerator();
			while( keys.MoveNext() )
			{
				// A new command is built for every color instead of reusing one with a changed
				// parameter.
				SqlCommand command = DBDataSourceHelper.CreateAndGetCommand( connection, "sp_TarTolsSelectForColor" );
				// The key is cast to int, so hashColors must be keyed by integer color IDs as
				// GetColorIDs produces.
				command.Parameters.AddWithValue( "@coID", (int)keys.Current );

				using( SqlDataReader reader = command.ExecuteReader() )
				{
					if( reader != null )
					{
						while( reader.Read() )
						{
							// Each row adds one target with action and control tolerances under
							// the color name from the table, its attribute type, patch type and
							// ink well number.
							ttWrapper.AddTarTol( (string)hashColors[keys.Current],
								(EAttributeType)reader.GetValue( reader.GetOrdinal( "attType" ) ),
								reader.GetDouble( reader.GetOrdinal( "ttTarget" ) ),
								reader.GetDouble( reader.GetOrdinal( "ttActionTolerance" ) ),
								reader.GetDouble( reader.GetOrdinal( "ttControlTolerance" ) ),
								(EPatchType)reader.GetValue( reader.GetOrdinal( "cotType" ) ),
								reader.GetInt32( reader.GetOrdinal( "iwNumber" ) ), bFront );
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Load the target tolerances of a job from DB into the job's TarTolsWrapper.
		/// </summary>
		public static void LoadTarTols( Job job )
		{
			// Runs its own queries on the shared connection and changes only the job's tolerance
			// wrapper.
			SqlConnection connection = DataBaseConnectionSingleton.GetSqlConnection();
			// A job made from its project has no wrapper yet: it gets one with its sides' wide tolerance factors.
			if( job.GetTarTolsWrapper() == null )
			{
				// The factory takes the front and back wide tolerance factors; a job that is not
				// perfecting passes its own factor for both sides.
				job.SetTarTolsWrapper( new TarTolsWrapper( job, new TarTolFactory( job.GetWideToleranceFactor(), job is JobPerfecting
					? ((JobPerfecting)job).GetWideToleranceFactor( false ) : job.GetWideToleranceFactor(), new RetargetContext() ), null ) );
			}
			TarTolsWrapper ttWrapper = job.GetTarTolsWrapper();
			
			// All colors of the job are read once and then split by side.
			SqlCommand command = DBDataSourceHelper.CreateAndGetCommand( connection, "sp_ColorsSelectAllForJob" );
			command.Parameters.AddWithValue( "@jbID", job.GetJobID() );
			Hashtable hashColorIDs = GetColorIDs( command );
			Hashtable hashColorsFront = new Hashtable();
			Hashtable hashColorsBack = new Hashtable();
			// Splits colors by name: TargetColorNamer.IsColorFromFront puts a color on the front,
			// and any other color goes to the back.
			foreach( int iKey in hashColorIDs.Keys )
			{
				string strKey = hashColorIDs[iKey].ToString();
				if( TargetColorNamer.IsColorFromFront( strKey ) )
				{
					hashColorsFront[iKey] = strKey;
				}
				else
				{
					hashColorsBack[iKey] = strKey; 
				}
			}

			// Front colors are added before back colors; each call passes its side flag to
			// AddTarTol.
			SetTarTolToTarTolWrapper( connection, hashColorsFront, ttWrapper, true );
			SetTarTolToTarTolWrapper( connection, hashColorsBack, ttWrapper, false );
		}

		/// <summary>
		/// Reload a sheet from DB.
		/// </summary>
		public virtual void ReLoadCurrentSheetFromDB( Job job, bool bIsFront, bool isCapricorn )
		{
			// Loads both sides without extracting zones for every sheet and without OK sheet
			// averages; the bIsFront argument plays no part in the work.
			LoadSheetsForAJob( job, true, false, false, isCapricorn );
			if( job as JobPerfecting != null )
			{
				LoadSheetsForAJob( job, false, false, false, isCapricorn );
			}
		}
		
		/// <summary>
		/// Loads the current mode of a job.
		/// This method allows us to be perfecting, HDRT, or conventional and
		/// still have the correct current tar tol.
		/// </summary>	
		private static void LoadCurrentModeForAJob( Job job )
		{
			// jp is null for any job that is not a JobPerfecting.
			JobPerfecting jp = job as JobPerfecting;
			// Both sides are set to make-ready only when the job reports perfecting and really is
			// a JobPerfecting; otherwise a single mode is set.
			if( job.IsPerfecting() && jp != null)
			{
				jp.SetCurrentMode( ESheetState.EMakeReady, true );
				jp.SetCurrentMode( ESheetState.EMakeReady, false );
			}
			else
			{
				job.SetCurrentMode( ESheetState.EMakeReady );
			}
		}

		/// <summary>
		/// Any ok sheets are pulled from the DB reference table sheets.
		/// </summary>
		protected virtual void LoadImportedOKSheetForAJob( Job job, bool bIsFront, bool bExtractZoneAverages, bool isCapricorn )
		{
			// A new data source is made per call; it decides whether the side has an imported OK
			// sheet and which sheet ID it has.
			IDBSheetsDataSource dbDataSource = m_sheetsDataSourceFactory.CreateDBSheetsDataSource();
			// With no imported OK sheet the method does nothing.
			if( dbDataSource.IsOKSheetImported( job, bIsFront ) )
			{
				int iSheetID = dbDataSource.GetOKSheetID( job, bIsFront );
				SqlConnection connection = DataBaseConnectionSingleton.GetSqlConnection();

				// Reads the sheet's header row; exactly one row must come back.
				SqlCommand sheetCommand = DBDataSourceHelper.CreateAndGetCommand( connection, "sp_SheetSelect" );
				sheetCommand.Parameters.AddWithValue( "@shID", iSheetID );

				Sheet oSheet;
				using( SqlDataReader sheetReader = sheetCommand.ExecuteReader() )
				{
					if( sheetReader != null )
					{
						// Ordinals are looked up once, before Read, since they depend only on the
						// result schema.
						int iStateOrdinal = sheetReader.GetOrdinal( "shState" );
						int iScanningDateTimeOrdinal = sheetReader.GetOrdinal( "shScanningDateTime" );
						int iIsEmptyOrdinal = sheetReader.GetOrdinal( "shIsEmpty" );
						int iMemoOrdinal = sheetReader.GetOrdinal( "shMemo" );

						// No row throws, so an OK sheet flagged as imported but missing its sheet
						// row stops the load.
						if( !sheetReader.Read() )
						{
							throw new ApplicationException( ResourceBundleATSIICore.GetResourceBundle().GetString( "Could not read imported ok sheet information." ) );
						}

						// The stored state is cast straight to ESheetState with no range check.
						ESheetState eState = (ESheetState)sheetReader.GetValue( iStateOrdinal );
						DateTime dScanningDateTime = (DateTime)sheetReader.GetValue( iScanningDateTimeOrdinal );
						bool bIsEmpty = sheetReader.GetBoolean( iIsEmptyOrdinal );
						// A null memo becomes an empty string, so the Sheet always gets a non-null
						// memo.
						string strMemo = string.Empty;
						if( !sheetReader.IsDBNull( iMemoOrdinal ) )
						{
							strMemo = sheetReader.GetString( iMemoOrdinal );
						}
						oSheet = new Sheet( eState, dScanningDateTime, bIsEmpty, strMemo );

						// A second row also throws, which holds the one-row rule.
						if( sheetReader.Read() )
						{
							throw new ApplicationException( "More than one row was returned from loading the imported OK sheet." );
						}
					}
					else
					{
						throw new ApplicationException( "Could not initialize Sheet Reader object" );
					}
				}
				
				// Zones are read only after the sheet reader is disposed, because the next queries
				// use the same connection.
				PressInterface.Press press = job.Press;
				ExtractZonesForASheet( connection, press, oSheet, iSheetID, job.GetColorBarDefinitions( bIsFront ), job.GetIllumOBS(),
					job.GetDensityStatus(), job.IsPolarized, isCapricorn );
				// LoadSheetsForAJob asks for averages here; LoadRunAgainJob does not.
				if( bExtractZoneAverages )
				{
					ExtractZoneAveragesForASheet( connection, oSheet, iSheetID );
				}
				// The front of any job, and every side of a job that is not perfecting, uses the
				// main key tracker; only the back of a JobPerfecting uses its back tracker.
				oSheet.InitializePatchEnablerWithKeysOnOffStatus( bIsFront || !( job is JobPerfecting ) ? job.GetInkWellKeyStatusTracker() : ( (JobPerfecting)job ).GetInkWellKeyStatusTracker( false ) );
				// this is actually a new sheet.
				job.GetSheetsModelVisitor().AddImportedOKSheet( oSheet, bIsFront );
			}
		}

		/// <summary>
		/// Load a sheet with zone in a job.
		/// </summary>
		protected virtual void LoadSheetsForAJob( Job job, bool bIsFront, bool bExtractZonesForAllSheets,
			bool bLoadZoneAveragesForOKSheet, bool isCapricorn )
		{
			// Side index 0 is the front and 1 the back; a back load on a job with one side ID
			// throws IndexOutOfRangeException.
			int[] iaSheetSideID = job.GetSheetSideIDs();
			SqlConnection connection = DataBaseConnectionSingleton.GetSqlConnection();
			
			SqlCommand sheetCommand = DBDataSourceHelper.CreateAndGetCommand( connection, "sp_SheetsSelect" );
			sheetCommand.Parameters.AddWithValue( "@ssID", iaSheetSideID[bIsFront ? 0 : 1] );

			// Three parallel lists hold the sheet, its ID and its number at the same index, so all
			// rows are read before the zone queries that reuse the connection.
			ArrayList alSheetIDJobDB = new ArrayList();
			ArrayList alSheetJobDB = new ArrayList();
			ArrayList alSheetNumberJobDB = new ArrayList();
			using( SqlDataReader sheetReader = sheetCommand.ExecuteReader() )
			{
				if( sheetReader != null )
				{
					int iSheetIDOrdinal = sheetReader.GetOrdinal( "shID" );
					int iSheetNumberOrdinal = sheetReader.GetOrdinal( "snNumber" );
					int iStateOrdinal = sheetReader.GetOrdinal( "shState" );
					int iScanningDateTimeOrdinal = sheetReader.GetOrdinal( "shScanningDateTime" );
					int iIsEmptyOrdinal = sheetReader.GetOrdinal( "shIsEmpty" );
					int iMemoOrdinal = sheetReader.GetOrdinal( "shMemo" );
					// Rows are kept in reader order; sheet numbers come from the query and not
					// from list position.
					while( sheetReader.Read() )
					{
						int iSheetNumber = sheetReader.GetInt32( iSheetNumberOrdinal );
						ESheetState eState = (ESheetState)sheetReader.GetValue( iStateOrdinal );
						DateTime dScanningDateTime = (DateTime)sheetReader.GetValue( iScanningDateTimeOrdinal );
						bool bIsEmpty = sheetReader.GetBoolean( iIsEmptyOrdinal );
						string strMemo = string.Empty;
						if( !sheetReader.IsDBNull( iMemoOrdinal ) )
						{
							strMemo = sheetReader.GetString( iMemoOrdinal );
						}

						alSheetJobDB.Add( new Sheet( eState, dScanningDateTime, bIsEmpty, strMemo ) );
						// The sheet ID is unboxed straight to int, so the column must come back as
						// an int.
						alSheetIDJobDB.Add( (int)sheetReader.GetValue( iSheetIDOrdinal ) );
						alSheetNumberJobDB.Add( iSheetNumber );
					}
				}
			}

			// Runs after the sheet reader is disposed, so the zone, patch and average queries can
			// use the same connection.
			for( int i = 0; i < alSheetJobDB.Count; i++ )
			{
				Sheet sheetJobDB = (Sheet)alSheetJobDB[i];
				// OK sheets always get their zones; other sheets only when the caller asks for all
				// sheets.
				if( bExtractZonesForAllSheets || ( sheetJobDB.GetState() == ESheetState.EOKSheet ) )
				{
					ExtractZonesForASheet( connection, job.Press, sheetJobDB, (int)alSheetIDJobDB[i], 
						job.GetColorBarDefinitions( bIsFront ), job.GetIllumOBS(), job.GetDensityStatus(), job.IsPolarized, isCapricorn );
				}
				// Averages are read only for OK sheets and only when asked, for example in a
				// run-again load.
				if( bLoadZoneAveragesForOKSheet && ( sheetJobDB.GetState() == ESheetState.EOKSheet ) )
				{
					ExtractZoneAveragesForASheet( connection, sheetJobDB, (int)alSheetIDJobDB[i] );
				}
				// Patch enablers need key states for the matching side, which is why
				// LoadKeysOnOffStatusForAJob runs first.
				sheetJobDB.InitializePatchEnablerWithKeysOnOffStatus( bIsFront || !( job is JobPerfecting ) ? job.GetInkWellKeyStatusTracker() : ( (JobPerfecting)job ).GetInkWellKeyStatusTracker( false ) );
				// Each sheet is added under its stored sheet number on the given side.
				job.GetSheetsModelVisitor().AddSheet( sheetJobDB, bIsFront, (int)alSheetNumberJobDB[i] );
			}
			
			// After the regular sheets, an imported OK sheet for this side, if any, is added with
			// its zone averages.
			LoadImportedOKSheetForAJob( job, bIsFront, true, isCapricorn );
		}

		/// <summary>
		/// Extract zones for a sheet.
		/// </summary>
		protected virtual void ExtractZonesForASheet( SqlConnection connection, PressInterface.Press press, Sheet sheet, int isheetID,
			ColorBarDefinition[] cbDefs, EIllumObs illumObs, EDensityStatus densityStatus, bool bIsJobPolarized, bool isCapricorn )
		{
			// Zone IDs and numbers are collected first, then patches are read per zone once this
			// reader is disposed.
			SqlCommand zoneCommand = DBDataSourceHelper.CreateAndGetCommand( connection, "sp_ZonesSelect" );
			zoneCommand.Parameters.AddWithValue( "@zoshID", isheetID );

			// Keyed by zone ID with the zone number as value; a repeated zone ID makes
			// Hashtable.Add throw ArgumentException.
			Hashtable zoneInfo = new Hashtable();
			using( SqlDataReader zoneReader = zoneCommand.ExecuteReader() )
			{
				if( zoneReader != null )
				{
					int iZoIdOrdinal = zoneReader.GetOrdinal( "zoID" );
					int iZoNumberOrdinal = zoneReader.GetOrdinal( "zoNumber" );

					while( zoneReader.Read() )
					{
						zoneInfo.Add( (int)zoneReader.GetValue( iZoIdOrdinal ), (int)zoneReader.GetValue( iZoNumberOrdinal ) );
					}
				}
			}

			// Hashtable order is not query order, so each zone carries its number into
			// AppendNewZone.
			foreach( int iZoID in zoneInfo.Keys )
			{
				int iZoneNumber = (int)zoneInfo[iZoID];
				// Two segment slots are made, but only slot 0 gets a segment and patches.
				MeasuredColorBarSegment[] meaCbSegs = new MeasuredColorBarSegment[ 2 ];
				meaCbSegs[0] = new MeasuredColorBarSegment();
				meaCbSegs[1] = null;

				// Patch height comes from the first color bar definition; reflectances are read
				// only when the sheet is an OK sheet.
				ExtractMeasuredPatchesForAZone( connection, ref meaCbSegs, iZoID, 0, cbDefs[0].Height, iZoneNumber, 
					illumObs, densityStatus, sheet.GetState().Equals( ESheetState.EOKSheet ), bIsJobPolarized, isCapricorn );

				sheet.AppendNewZone( iZoneNumber, meaCbSegs);
			}
		}

		/// <summary>
		/// Extract keysonoff info from DB.
		/// </summary>
		protected virtual void ExtractKeysOnOff( SqlConnection connection, int iSheetSideID, ref bool[][] keysOnOffStatus )
		{
			// Each row names one key that is off, as a 1-based zone number and ink well number.
			SqlCommand command = DBDataSourceHelper.CreateAndGetCommand( connection, "sp_InkWellKeysOffStatusPerSheetSideSelect" );
			command.Parameters.AddWithValue( "@iwksiwssID", iSheetSideID );
			using( SqlDataReader dataReader = command.ExecuteReader() )
			{
				if( dataReader != null )
				{
					int iZoNumberOrdinal = dataReader.GetOrdinal( "iwkszoNumber" );
					int iIWNumberOrdinal = dataReader.GetOrdinal( "iwksiwNumber" );
					while( dataReader.Read() )
					{
						int iZoneNumber = dataReader.GetInt32( iZoNumberOrdinal );
						int iInkNumber = dataReader.GetInt32( iIWNumberOrdinal );
						// Converts the 1-based numbers to 0-based indexes: ink well 2, zone 5 sets
						// [1][4] to false. A number out of the array's range throws
						// IndexOutOfRangeException.
						keysOnOffStatus[iInkNumber - 1][iZoneNumber - 1] = false;
					}
				}
			}
		}

		/// <summary>
		/// Extract measured patches for a zone.
		/// </summary>
		protected virtual void ExtractMeasuredPatchesForAZone( SqlConnection connection, ref MeasuredColorBarSegment[] zone, int iZoID, int iCB,
			double dPatchHeight, int iZoneNumber, EIllumObs illumObs, EDensityStatus eDensityStatus, 
			bool bExtractRefls, bool bIsJobPolarized, bool isCapricorn )
		{
			// Returns every measured patch of one zone, each with its color data and ink info.
			SqlCommand command = DBDataSourceHelper.CreateAndGetCommand( connection, "sp_MeasuredPatchesSelect" );
			command.Parameters.AddWithValue( "@mpchZoID", iZoID );

			using( SqlDataReader patchReader = command.ExecuteReader() )
			{
				if( patchReader != null )
				{
					// get ordinals
					int iWidthOrdinal = patchReader.GetOrdinal( "mpchWidth" );
					// Every ordinal is taken once before the loop, since the column layout is the
					// same for every row.
					int iLocationFromBeginSheetOrdinal = patchReader.GetOrdinal( "mpchLocationFromBeginSheet" );
					int iIsDudOrdinal = patchReader.GetOrdinal( "mpchIsDud" );
					int iPatchTypeOrdinal = patchReader.GetOrdinal( "pchType" );
					int iEnabledOrdinal = patchReader.GetOrdinal( "pchEnabled" );
					int iInkWell1Ordinal = patchReader.GetOrdinal( "pchInkWell1" );
					int iTint1Ordinal = patchReader.GetOrdinal( "pchTint1" );
					int iInkWell2Ordinal = patchReader.GetOrdinal( "pchInkWell2" );
					int iTint2Ordinal = patchReader.GetOrdinal( "pchTint2" );
					int iInkWell3Ordinal = patchReader.GetOrdinal( "pchInkWell3" );
					int iTint3Ordinal = patchReader.GetOrdinal( "pchTint3" );
					int iNumberOrdinal = patchReader.GetOrdinal( "pchNumber" );

					// The 31 reflectance columns run from 400 to 700 nm in 10 nm steps and fill
					// dColorInfo[0] to dColorInfo[30] in that order.
					int iCodRefls400Ordinal = patchReader.GetOrdinal( "codRefls400" );	// 400 nm
					int iCodRefls410Ordinal = patchReader.GetOrdinal( "codRefls410" );	// 410 nm
					int iCodRefls420Ordinal = patchReader.GetOrdinal( "codRefls420" );	// 420 nm
					int iCodRefls430Ordinal = patchReader.GetOrdinal( "codRefls430" );	// 430 nm
					int iCodRefls440Ordinal = patchReader.GetOrdinal( "codRefls440" );	// 440 nm
					int iCodRefls450Ordinal = patchReader.GetOrdinal( "codRefls450" );	// 450 nm
					int iCodRefls460Ordinal = patchReader.GetOrdinal( "codRefls460" );	// 460 nm
					int iCodRefls470Ordinal = patchReader.GetOrdinal( "codRefls470" );	// 470 nm
					int iCodRefls480Ordinal = patchReader.GetOrdinal( "codRefls480" );	// 480 nm
					int iCodRefls490Ordinal = patchReader.GetOrdinal( "codRefls490" );	// 490 nm
					int iCodRefls500Ordinal = patchReader.GetOrdinal( "codRefls500" );	// 500 nm
					int iCodRefls510Ordinal = patchReader.GetOrdinal( "codRefls510" );	// 510 nm
					int iCodRefls520Ordinal = patchReader.GetOrdinal( "codRefls520" );	// 520 nm
					int iCodRefls530Ordinal = patchReader.GetOrdinal( "codRefls530" );	// 530 nm
					int iCodRefls540Ordinal = patchReader.GetOrdinal( "codRefls540" );	// 540 nm
					int iCodRefls550Ordinal = patchReader.GetOrdinal( "codRefls550" );	// 550 nm
					int iCodRefls560Ordinal = patchReader.GetOrdinal( "codRefls560" );	// 560 nm
					int iCodRefls570Ordinal = patchReader.GetOrdinal( "codRefls570" );	// 570 nm
					int iCodRefls580Ordinal = patchReader.GetOrdinal( "codRefls580" );	// 580 nm
					int iCodRefls590Ordinal = patchReader.GetOrdinal( "codRefls590" );	// 590 nm
					int iCodRefls600Ordinal = patchReader.GetOrdinal( "codRefls600" );	// 600 nm
					int iCodRefls610Ordinal = patchReader.GetOrdinal( "codRefls610" );	// 610 nm
					int iCodRefls620Ordinal = patchReader.GetOrdinal( "codRefls620" );	// 620 nm
					int iCodRefls630Ordinal = patchReader.GetOrdinal( "codRefls630" );	// 630 nm
					int iCodRefls640Ordinal = patchReader.GetOrdinal( "codRefls640" );	// 640 nm
					int iCodRefls650Ordinal = patchReader.GetOrdinal( "codRefls650" );	// 650 nm
					int iCodRefls660Ordinal = patchReader.GetOrdinal( "codRefls660" );	// 660 nm
					int iCodRefls670Ordinal = patchReader.GetOrdinal( "codRefls670" );	// 670 nm
					int iCodRefls680Ordinal = patchReader.GetOrdinal( "codRefls680" );	// 680 nm
					int iCodRefls690Ordinal = patchReader.GetOrdinal( "codRefls690" );	// 690 nm
					int iCodRefls700Ordinal = patchReader.GetOrdinal( "codRefls700" );	// 700 nm

					// Density status and the four densities are read for every row whatever the
					// color source.
					int iCodDensityStatusOrdinal = patchReader.GetOrdinal( "codDensityStatus" );
					int iCodDensityVOrdinal = patchReader.GetOrdinal( "codDensityV" );
					int iCodDensityCOrdinal = patchReader.GetOrdinal( "codDensityC" );
					int iCodDensityMOrdinal = patchReader.GetOrdinal( "codDensityM" );
					int iCodDensityYOrdinal = patchReader.GetOrdinal( "codDensityY" );

					// L, a and b are the fallback when reflectances are absent or not requested.
					int iCodLOrdinal = patchReader.GetOrdinal( "codL" );
					int iCodAOrdinal = patchReader.GetOrdinal( "codA" );
					int iCodBOrdinal = patchReader.GetOrdinal( "codB" );
					int iCodIllumObsOrdinal = patchReader.GetOrdinal( "codIllumObs" );
					
					// Each row becomes one PatchMeasured appended to segment iCB.
					while( patchReader.Read() )
					{
						// get data
						double dWidth = Convert.ToDouble( patchReader.GetDecimal( iWidthOrdinal ) );
						double dLocationFromBeginSheet = Convert.ToDouble( patchReader.GetDecimal( iLocationFromBeginSheetOrdinal ) );
						// A null flag column would make this unboxing throw.
						bool bIsDud = (bool)patchReader.GetValue( iIsDudOrdinal );
						byte bytePatchType = patchReader.GetByte( iPatchTypeOrdinal );
						bool bEnabled = (bool)patchReader.GetValue( iEnabledOrdinal );

						// A null illuminant/observer keeps the current value: the caller's
						// argument for the first row, otherwise the last non-null value from
						// earlier rows.
						if( !patchReader.IsDBNull( iCodIllumObsOrdinal ) )
						{
							illumObs = (EIllumObs)patchReader.GetByte( iCodIllumObsOrdinal );
						}
						// The density status always comes from the row and replaces the caller's
						// value.
						eDensityStatus = (EDensityStatus)patchReader.GetByte( iCodDensityStatusOrdinal );
						
						ColorData cdMeasured;
						// A new array per patch keeps ColorData objects from sharing one buffer.
						double[] dColorInfo = new double[31];	// note we use a separate new copy for each patch.
						
						// For a sheet that is not an OK sheet every entry stays 0, and the color
						// comes from L, a, b or density instead.
						if( bExtractRefls )
						{
							// A null at 400 nm stores -1, the marker IsReflsSet checks; nulls at
							// other wavelengths leave 0 in place.
							if( !patchReader.IsDBNull( iCodRefls400Ordinal ) ) { dColorInfo[0] = Convert.ToDouble( patchReader.GetDecimal( iCodRefls400Ordinal ) ); } else { dColorInfo[0] = -1; }	// 400 nm
							if( !patchReader.IsDBNull( iCodRefls410Ordinal ) ) { dColorInfo[1] = Convert.ToDouble( patchReader.GetDecimal( iCodRefls410Ordinal ) ); }	// 410 nm
							if( !patchReader.IsDBNull( iCodRefls420Ordinal ) ) { dColorInfo[2] = Convert.ToDouble( patchReader.GetDecimal( iCodRefls420Ordinal ) ); }	// 420 nm
							if( !patchReader.IsDBNull( iCodRefls430Ordinal ) ) { dColorInfo[3] = Convert.ToDouble( patchReader.GetDecimal( iCodRefls430Ordinal ) ); }	// 430 nm
							if( !patchReader.IsDBNull( iCodRefls440Ordinal ) ) { dColorInfo[4] = Convert.ToDouble( patchReader.GetDecimal( iCodRefls440Ordinal ) ); }	// 440 nm
							if( !patchReader.IsDBNull( iCodRefls450Ordinal ) ) { dColorInfo[5] = Convert.ToDouble( patchReader.GetDecimal( iCodRefls450Ordinal ) ); }	// 450 nm
							if( !patchReader.IsDBNull( iCodRefls460Ordinal ) ) { dColorInfo[6] = Convert.ToDouble( patchReader.GetDecimal( iCodRefls460Ordinal ) ); }	// 460 nm
							if( !patchReader.IsDBNull( iCodRefls470Ordinal ) ) { dColorInfo[7] = Convert.ToDouble( patchReader.GetDecimal( iCodRefls470Ordinal ) ); }	// 470 nm
							if( !patchReader.IsDBNull( iCodRefls480Ordinal ) ) { dColorInfo[8] = Convert.ToDouble( patchReader.GetDecimal( iCodRefls480Ordinal ) ); }	// 480 nm
							if( !patchReader.IsDBNull( iCodRefls490Ordinal ) ) { dColorInfo[9] = Convert.ToDouble( patchReader.GetDecimal( iCodRefls490Ordinal ) ); }	// 490 nm
							if( !patchReader.IsDBNull( iCodRefls500Ordinal ) ) { dColorInfo[10] = Convert.ToDouble( patchReader.GetDecimal( iCodRefls500Ordinal ) ); }	// 500 nm
							if( !patchReader.IsDBNull( iCodRefls510Ordinal ) ) { dColorInfo[11] = Convert.ToDouble( patchReader.GetDecimal( iCodRefls510Ordinal ) ); }	// 510 nm
							if( !patchReader.IsDBNull( iCodRefls520Ordinal ) ) { dColorInfo[12] = Convert.ToDouble( patchReader.GetDecimal( iCodRefls520Ordinal ) ); }	// 520 nm
							if( !patchReader.IsDBNull( iCodRefls530Ordinal ) ) { dColorInfo[13] = Convert.ToDouble( patchReader.GetDecimal( iCodRefls530Ordinal ) ); }	// 530 nm
							if( !patchReader.IsDBNull( iCodRefls540Ordinal ) ) { dColorInfo[14] = Convert.ToDouble( patchReader.GetDecimal( iCodRefls540Ordinal ) ); }	// 540 nm
							if( !patchReader.IsDBNull( iCodRefls550Ordinal ) ) { dColorInfo[15] = Convert.ToDouble( patchReader.GetDecimal( iCodRefls550Ordinal ) ); }	// 550 nm
							if( !patchReader.IsDBNull( iCodRefls560Ordinal ) ) { dColorInfo[16] = Convert.ToDouble( patchReader.GetDecimal( iCodRefls560Ordinal ) ); }	// 560 nm
							if( !patchReader.IsDBNull( iCodRefls570Ordinal ) ) { dColorInfo[17] = Convert.ToDouble( patchReader.GetDecimal( iCodRefls570Ordinal ) ); }	// 570 nm
							if( !patchReader.IsDBNull( iCodRefls580Ordinal ) ) { dColorInfo[18] = Convert.ToDouble( patchReader.GetDecimal( iCodRefls580Ordinal ) ); }	// 580 nm
							if( !patchReader.IsDBNull( iCodRefls590Ordinal ) ) { dColorInfo[19] = Convert.ToDouble( patchReader.GetDecimal( iCodRefls590Ordinal ) ); }	// 590 nm
							if( !patchReader.IsDBNull( iCodRefls600Ordinal ) ) { dColorInfo[20] = Convert.ToDouble( patchReader.GetDecimal( iCodRefls600Ordinal ) ); }	// 600 nm
							if( !patchReader.IsDBNull( iCodRefls610Ordinal ) ) { dColorInfo[21] = Convert.ToDouble( patchReader.GetDecimal( iCodRefls610Ordinal ) ); }	// 610 nm
							if( !patchReader.IsDBNull( iCodRefls620Ordinal ) ) { dColorInfo[22] = Convert.ToDouble( patchReader.GetDecimal( iCodRefls620Ordinal ) ); }	// 620 nm
							if( !patchReader.IsDBNull( iCodRefls630Ordinal ) ) { dColorInfo[23] = Convert.ToDouble( patchReader.GetDecimal( iCodRefls630Ordinal ) ); }	// 630 nm
							if( !patchReader.IsDBNull( iCodRefls640Ordinal ) ) { dColorInfo[24] = Convert.ToDouble( patchReader.GetDecimal( iCodRefls640Ordinal ) ); }	// 640 nm
							if( !patchReader.IsDBNull( iCodRefls650Ordinal ) ) { dColorInfo[25] = Convert.ToDouble( patchReader.GetDecimal( iCodRefls650Ordinal ) ); }	// 650 nm
							if( !patchReader.IsDBNull( iCodRefls660Ordinal ) ) { dColorInfo[26] = Convert.ToDouble( patchReader.GetDecimal( iCodRefls660Ordinal ) ); }	// 660 nm
							if( !patchReader.IsDBNull( iCodRefls670Ordinal ) ) { dColorInfo[27] = Convert.ToDouble( patchReader.GetDecimal( iCodRefls670Ordinal ) ); }	// 670 nm
							if( !patchReader.IsDBNull( iCodRefls680Ordinal ) ) { dColorInfo[28] = Convert.ToDouble( patchReader.GetDecimal( iCodRefls680Ordinal ) ); }	// 680 nm
							if( !patchReader.IsDBNull( iCodRefls690Ordinal ) ) { dColorInfo[29] = Convert.ToDouble( patchReader.GetDecimal( iCodRefls690Ordinal ) ); }	// 690 nm
							if( !patchReader.IsDBNull( iCodRefls700Ordinal ) ) { dColorInfo[30] = Convert.ToDouble( patchReader.GetDecimal( iCodRefls700Ordinal ) ); }	// 700 nm
						}

						// All four densities are read with GetDecimal, so a null density column
						// throws here.
						double dDensityV = Convert.ToDouble( patchReader.GetDecimal( iCodDensityVOrdinal ) );
						double dDensityC = Convert.ToDouble( patchReader.GetDecimal( iCodDensityCOrdinal ) );
						double dDensityM = Convert.ToDouble( patchReader.GetDecimal( iCodDensityMOrdinal ) );
						double dDensityY = Convert.ToDouble( patchReader.GetDecimal( iCodDensityYOrdinal ) );

						// Order of choice: reflectances when requested and 400 nm is present; else
						// L, a, b when L is not null; else density alone. A row with null 400 nm
						// and L 52.1 takes the L, a, b branch.
						if( bExtractRefls && IsReflsSet( dColorInfo ) )
						{
							cdMeasured = JobLoaderFromDB.CreateReflBasedColorData( dColorInfo, dDensityV, dDensityC, dDensityM, dDensityY, 
								illumObs, eDensityStatus, bIsJobPolarized, isCapricorn );
						}
						else if( !patchReader.IsDBNull( iCodLOrdinal ) )
						{
							// use L, A, B instead
							cdMeasured = new ColorData( new AlraLio.ColorEnumerations.ColorStructs.CIELABCOORD( Convert.ToDouble( patchReader.GetDecimal( iCodLOrdinal ) ),
								Convert.ToDouble( patchReader.GetDecimal( iCodAOrdinal ) ), Convert.ToDouble( patchReader.GetDecimal( iCodBOrdinal ) ) ), dDensityV, dDensityC, dDensityM, dDensityY, 
								illumObs, eDensityStatus );
						}
						else
						{
							// use density instead
							cdMeasured = new ColorData( dDensityV, dDensityC, dDensityM, dDensityY,
								eDensityStatus );
						}

						// get ink info
						int iInkNumber1 = -1;
						// -1 marks a missing ink well or tint.
						int iInkNumber2 = -1;
						int iInkNumber3 = -1;
						
						// A tint is read only when its ink well is present, so a tint without an
						// ink well stays -1.
						int iTint1 = -1;
						int iTint2 = -1;
						int iTint3 = -1;

						if( !patchReader.IsDBNull( iInkWell1Ordinal ) )
						{
							iInkNumber1 = patchReader.GetInt32( iInkWell1Ordinal );
							if( !patchReader.IsDBNull( iTint1Ordinal ) )
							{
								iTint1 = patchReader.GetInt32( iTint1Ordinal );
							}
						}
						if( !patchReader.IsDBNull( iInkWell2Ordinal ) )
						{
							iInkNumber2 = patchReader.GetInt32( iInkWell2Ordinal );
							if( !patchReader.IsDBNull( iTint2Ordinal ) )
							{
								iTint2 = patchReader.GetInt32( iTint2Ordinal );
							}
						}
						if( !patchReader.IsDBNull( iInkWell3Ordinal ) )
						{
							iInkNumber3 = patchReader.GetInt32( iInkWell3Ordinal );
							if( !patchReader.IsDBNull( iTint3Ordinal ) )
							{
								iTint3 = patchReader.GetInt32( iTint3Ordinal );
							}
						}

						// The patch is built from the type byte cast to EPatchType, the three inks
						// and tints, the width, the color bar height and the enabled flag; the
						// width also goes to PatchMeasured.
						int iNumber = patchReader.GetInt32( iNumberOrdinal );
						PatchMeasured pm = new PatchMeasured( Patch.CreatePatch( (EPatchType)bytePatchType, iInkNumber1, iInkNumber2, iInkNumber3, 
							iTint1, iTint2, iTint3, dWidth, dPatchHeight, bEnabled, iNumber ),
							cdMeasured, dLocationFromBeginSheet, dWidth, bIsDud, iZoneNumber );

						// iCB is 0 from ExtractZonesForASheet, the only slot with a segment.
						zone[iCB].AddPatchMeasured( pm );
					}
				}
			}
		}

		/// <summary>
		/// Create Refl based color data.
		/// </summary>
		/// <param name="dRefls">Refl info except for 400 nm that should be -1 for non Pantone patches</param>
		internal static ColorData CreateReflBasedColorData( double[] dRefls, double dDensityV, double dDensityC, double dDensityM, double dDensityY,
			EIllumObs illumObs, EDensityStatus densityStatus, bool bIsJobPolarized, bool isCapricorn )
		{
			// Polarized jobs take the constructor with densities and true when isCapricorn is set
			// or the status is STATUS_T; all other cases keep the reflectances only and drop the
			// stored densities.
			if( bIsJobPolarized && ( isCapricorn || densityStatus == EDensityStatus.STATUS_T ) )
			{
				return new ColorData( dRefls, dDensityV, dDensityC, dDensityM, dDensityY, illumObs, densityStatus, true );
			}
			return new ColorData( dRefls, illumObs, densityStatus );
		}

		/// <summary>
		/// All the refls are 0-1 numbers, and they should never be 0 or less when we are not in density only mode.
		/// </summary>
		/// <param name="darrRefls">Refls with N/A -1 for reflection at 400 nm</param>
		private static bool IsReflsSet( double[] darrRefls )
		{
			// A null array, or any length other than 31, counts as not measured.
			if( darrRefls == null || darrRefls.Length != 31 )
			{
				return false;
			}
			// HDRT-2730, we want done to be 0, but still considered to be measured.
			if( !Compare.IsEqual( darrRefls[0], -1 ) )
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Add a zone average record to ZoneAverageCreator from reader.
		/// </summary>
		private static void AddZoneAverageRecord( ZoneAveragesCreator zoneAverageCreator, int iZoneNumber, EAttributeType attr, 
			string strColorName, string strColorGroupName, int iOrdinal, IDataRecord reader )
		{
			// A null column becomes a null record, so the creator still gets one entry per
			// attribute for this zone and color.
			if( reader.IsDBNull( iOrdinal ) )
			{
				zoneAverageCreator.AddNullRecord( iZoneNumber, attr, strColorName, strColorGroupName );
			}
			else
			{
				zoneAverageCreator.AddRecord( iZoneNumber, attr, strColorName, strColorGroupName, 
					Convert.ToDouble( reader.GetDecimal( iOrdinal ) ) );
			}
		}

		/// <summary>
		/// Extract zone average info from DB.
		/// </summary>
		private static void ExtractZoneAveragesForASheet( SqlConnection connection, Sheet current, int iSheetID )
		{
			// Collects every row first and builds the averages once, after the reader closes.
			ZoneAveragesCreator zoneAverageCreator = new ZoneAveragesCreator();
			
			// Each row holds one zone and one color with 14 averaged attributes.
			SqlCommand zoneAverageCommand = DBDataSourceHelper.CreateAndGetCommand( connection, "sp_ZoneAveragesSelect" );
			zoneAverageCommand.Parameters.AddWithValue( "@shID", iSheetID );

			using( SqlDataReader zoneAverageReader = zoneAverageCommand.ExecuteReader() )
			{
				if( zoneAverageReader != null )
				{
					// Ordinals are read once; the color and group name columns are read with
					// GetString, so they must not be null.
					int iZoNumberOrdinal = zoneAverageReader.GetOrdinal( "zoNumber" );
					int iColorNameOrdinal = zoneAverageReader.GetOrdinal( "coName" );
					int iColorGroupNameOrdinal = zoneAverageReader.GetOrdinal( "cogrName" );
					int iDensityOrdinal = zoneAverageReader.GetOrdinal( "zaDensity" );
					int iDotGainOrdinal = zoneAverageReader.GetOrdinal( "zaDotGain" );
					int iTrappingOrdinal = zoneAverageReader.GetOrdinal( "zaTrapping" );
					int iPrintContrastOrdinal = zoneAverageReader.GetOrdinal( "zaPrintContrast" );
					int iHueErrorOrdinal = zoneAverageReader.GetOrdinal( "zaHueError" );
					int iGrayBalanceOrdinal = zoneAverageReader.GetOrdinal( "zaGrayBalance" );
					int iGraynessOrdinal = zoneAverageReader.GetOrdinal( "zaGrayness" );
					int iBrightnessOrdinal = zoneAverageReader.GetOrdinal( "zaBrightness" );
					int iLOrdinal = zoneAverageReader.GetOrdinal( "zaL" );
					int iAOrdinal = zoneAverageReader.GetOrdinal( "zaA" );
					int iBOrdinal = zoneAverageReader.GetOrdinal( "zaB" );
					int iG7NeutralDensityOrdinal = zoneAverageReader.GetOrdinal( "zaG7NeutralDensity" );
					int iG7DeltaEABOrdinal = zoneAverageReader.GetOrdinal( "zaG7DeltaEAB" );
					int iG7NeutralTintDensityOrdinal = zoneAverageReader.GetOrdinal( "zaG7NeutralTintDensity" );

					// Each row passes all 14 attributes to AddZoneAverageRecord, which records
					// null values as null records.
					while( zoneAverageReader.Read() )
					{
						int iZoneNumber = zoneAverageReader.GetInt32( iZoNumberOrdinal );
						string strColorName = zoneAverageReader.GetString( iColorNameOrdinal );
						string strColorGroupName = zoneAverageReader.GetString( iColorGroupNameOrdinal );

						AddZoneAverageRecord( zoneAverageCreator, iZoneNumber, EAttributeType.ATTRIBUTE_DENSITY, strColorName,
							strColorGroupName, iDensityOrdinal, zoneAverageReader );
						AddZoneAverageRecord( zoneAverageCreator, iZoneNumber, EAttributeType.ATTRIBUTE_DOT_GAIN, strColorName,
							strColorGroupName, iDotGainOrdinal, zoneAverageReader );
						AddZoneAverageRecord( zoneAverageCreator, iZoneNumber, EAttributeType.ATTRIBUTE_TRAPPING, strColorName,
							strColorGroupName, iTrappingOrdinal, zoneAverageReader );
						AddZoneAverageRecord( zoneAverageCreator, iZoneNumber, EAttributeType.ATTRIBUTE_PRINT_CONTRAST, strColorName,
							strColorGroupName, iPrintContrastOrdinal, zoneAverageReader );
						AddZoneAverageRecord( zoneAverageCreator, iZoneNumber, EAttributeType.ATTRIBUTE_HUE_ERROR, strColorName,
							strColorGroupName, iHueErrorOrdinal, zoneAverageReader );
						AddZoneAverageRecord( zoneAverageCreator, iZoneNumber, EAttributeType.ATTRIBUTE_GRAY_BALANCE, strColorName,
							strColorGroupName, iGrayBalanceOrdinal, zoneAverageReader );
						AddZoneAverageRecord( zoneAverageCreator, iZoneNumber, EAttributeType.ATTRIBUTE_GRAYNESS, strColorName,
							strColorGroupName, iGraynessOrdinal, zoneAverageReader );
						AddZoneAverageRecord( zoneAverageCreator, iZoneNumber, EAttributeType.ATTRIBUTE_BRIGHTNESS, strColorName,
							strColorGroupName, iBrightnessOrdinal, zoneAverageReader );
						AddZoneAverageRecord( zoneAverageCreator, iZoneNumber, EAttributeType.ATTRIBUTE_L, strColorName,
							strColorGroupName, iLOrdinal, zoneAverageReader );
						AddZoneAverageRecord( zoneAverageCreator, iZoneNumber, EAttributeType.ATTRIBUTE_A, strColorName,
							strColorGroupName, iAOrdinal, zoneAverageReader );
						AddZoneAverageRecord( zoneAverageCreator, iZoneNumber, EAttributeType.ATTRIBUTE_B, strColorName,
							strColorGroupName, iBOrdinal, zoneAverageReader );
						AddZoneAverageRecord( zoneAverageCreator, iZoneNumber, EAttributeType.ATTRIBUTE_G7_NEUTRAL_DENSITY, strColorName,
							strColorGroupName, iG7NeutralDensityOrdinal, zoneAverageReader );
						AddZoneAverageRecord( zoneAverageCreator, iZoneNumber, EAttributeType.ATTRIBUTE_G7_DELTAE_AB, strColorName,
							strColorGroupName, iG7DeltaEABOrdinal, zoneAverageReader );
						AddZoneAverageRecord( zoneAverageCreator, iZoneNumber, EAttributeType.ATTRIBUTE_G7_NEUTRAL_TINT_DENSITY, strColorName,
							strColorGroupName, iG7NeutralTintDensityOrdinal, zoneAverageReader );
					}
				}
			}
			// Set even when no rows came back, so the sheet holds whatever CreateZoneAverages
			// gives for an empty creator.
			current.ZoneAverages = zoneAverageCreator.CreateZoneAverages();
		}

		/// <summary>
		/// Loading polarized mode.
		/// </summary>
		private void LoadPolarizedModeForAJob( Job job )
		{
			// Uses the plain data source interface here, not the DB-specific one used in
			// LoadJobFromCurrent.
			IJobDataSource dataSource = m_jobDataSourceFactory.CreateJobDataSource();
			// Needs job.JobID, and must run before sheets load, since zone extraction reads
			// IsPolarized.
			job.IsPolarized = dataSource.GetPolarizedModeForAJob( job.JobID ); 
		}
	}
}
