using System;
using System.Data.SqlClient;
using System.Collections;
using ObjectContainer;
using AlraLio.Utility;
using AlraLio.Utility.DB;
using AlraLio.Utility.ModelObject;
using PressLibrary;
using PressLibrary.Data;
using ProofColor;
using ColorBar;
using GoalData.ColorTableClasses;
using ATSIICore.Jobs;
using ATSIICore.Inks;
using ATSIICore.Targets;
using ATSIICore.Sheets;
using ATSIICore.ColorLibrary;
using ATSIICore.DefaultSettings;
using ATSIICore.TargetTolerance;
using ColorBarEditor;
using ATSIICore.Util;

namespace ATSIICore
{
    /// <summary>
    /// Writes a job and all its dependent records through one SqlConnection. Every write is
    /// enlisted in the caller's transaction.
    /// </summary>
    public class JobUploaderToDB : IJobUploader
    {
        private readonly IConfigurationSettings _configurationSettings;
        private readonly PressToolOptionsFromIniFile _pressToolINIFile;
        private readonly ATS2IniFile _ats2INIFile;
        protected SqlConnection m_connection;
        protected PressDataSourceFactory m_pressFactory;
        protected ColorDataSourceFactory m_colorFactory;
        protected ColorBarDataSourceFactory m_colorBarFactory;
        protected JobData.ProjectDataSourceFactory m_projectFactory;
        protected TarTolDataSourceFactory m_tarTolFactory;
        protected SheetsDataSourceFactory m_sheetsDataSourceFactory;
        protected JobDataSourceFactory m_jobDataSourceFactory;
        protected DefaultSettingsDataSourceFactory m_defaultSettingsFactory;
        
        public JobUploaderToDB(IConfigurationSettings configurationSettings, PressToolOptionsFromIniFile pressToolIniFile, ATS2IniFile ats2INIFile)
		{
            _configurationSettings = configurationSettings;
            _pressToolINIFile = pressToolIniFile;
            _ats2INIFile = ats2INIFile;
            // The connection is shared and must already be open. This type never opens or closes
            // it.
            m_connection = DataBaseConnectionSingleton.GetSqlConnection();
			if (m_connection.State != System.Data.ConnectionState.Open)
			{
				// Failing here, before any factory is created, means a closed connection is caught
				// at construction and not in the middle of an upload.
				throw new ArgumentException("A connection must be opened first before using the database.");
			}
			m_pressFactory = new PressDataSourceFactory();
			m_colorFactory = new ColorDataSourceFactory();
			m_colorBarFactory = new ColorBarDataSourceFactory();
            m_projectFactory = new JobData.ProjectDataSourceFactory();
			m_tarTolFactory = new TarTolDataSourceFactory();
            m_sheetsDataSourceFactory = new SheetsDataSourceFactory();
            m_jobDataSourceFactory = new JobDataSourceFactory();
            m_defaultSettingsFactory = new DefaultSettingsDataSourceFactory();
		}
		
		/// <summary>
		/// Only (possibly) yield different results for JobUploaderToDB vs JobUploaderToDBFromCurrent
		/// </summary>
		/// <returns></returns>
		protected virtual DBTarTolDataSource GetTarTolDataSourceToLoadFrom()
		{
			// A fresh upload seeds targets and tolerances from the template data source. Derived
			// classes may point this at an earlier job instead.
			return m_tarTolFactory.CreateTemplateTarTolDataSource();
		}

		/// <summary>
		/// Only affected by the type of job (regular upload, run again, etc.)
		/// </summary>
		/// <returns></returns>
		protected virtual ITarTolGenerator GetTarTolGenerator(Job job)
		{
			// Builds a generator that copies template tolerances to this job. It is called only
			// after the job's new JobID is set.
			return new DBTarTolGeneratorTemplateToCurrent(job.JobID, 
                job.GetDensityStatus(), 
                job.GetIllumOBS(), 
                job.GetCompensationFactorForDotGain());
		}

        /// <summary>
        /// The order matters. The job row is inserted first to get a JobID, and every later data
        /// source is keyed on that ID. Colour bar IDs and colour IDs are collected in hashtables
        /// before the project is stored, because the project data source resolves them.
        /// </summary>
        protected virtual void Upload(Job job, SqlTransaction sqlTrans)
        {
            string jobName = job.GetJobName();

            SqlCommand cmd
                = DBDataSourceHelper.CreateAndGetCommandInATransaction(m_connection, "sp_JobsInsert", sqlTrans);

            cmd.Parameters.Add(new SqlParameter("@jbName", jobName));
            cmd.Parameters.Add(new SqlParameter("@jbIsActualMode", ActualDifferenceStatusContainer.IsActual()));
            cmd.Parameters.Add(new SqlParameter("@jbSheetLength", job.GetSheetLength()));
            cmd.Parameters.Add(new SqlParameter("@jbIsDensityOnly", job.DensityOnlyJob));
            cmd.Parameters.Add(new SqlParameter("@jbIsPolarized", job.IsPolarized));
            DBDataSourceHelper.AddRetValParamToCommand(cmd);
            
            cmd.ExecuteNonQuery();

            // This is the ID returned by sp_JobsInsert. It replaces the job's ID, so any earlier
            // ID must be captured before this point; the run-again subclass relies on that.
            int iJobID = (int)cmd.Parameters["@RetVal"].Value;

            job.JobID = iJobID;

            DBJobDataSource jobDataSource = m_jobDataSourceFactory.CreateDBJobDataSource();
            // The lock is taken inside the same transaction, so a rollback undoes the lock
            // together with the job insert.
            jobDataSource.LockJob(job, sqlTrans);
            
            ColorBarEditor.DBColorBarDataSource colorBarDataSource
                = m_colorBarFactory.CreateCurrentColorBarDataSource(job.JobID);
            // htColorBarIds is filled with colour IDs in StoreColors and StorePaper, not with
            // colour bar IDs. The colour bar IDs go into htColorBarSideIds.
            Hashtable htColorBarIds = new Hashtable();
            Hashtable htColorBarSideIds = new Hashtable();
            // Front definitions are stored before back definitions, and both use one shared
            // hashtable keyed by name, tier and side.
            StoreColorBarDefinitions(job.GetColorBarDefinitions(), sqlTrans, colorBarDataSource, htColorBarSideIds, true);

            if (job is JobPerfecting)
            {
                StoreColorBarDefinitions(((JobPerfecting)job).GetColorBarDefinitionsBack(), sqlTrans, colorBarDataSource, htColorBarSideIds, false);
            }

            int iPressID
                = m_pressFactory.CreateCurrentPressDataSource(job.JobID).StorePress(job.Press, sqlTrans);

            DBColorDataSource dbColorDataSource = m_colorFactory.CreateCurrentColorDataSource(
                job.JobID, job.GetIllumOBS(), job.GetDensityStatus(), ApplicationOptions.ApplicationType);
            DBTarTolDataSource currentTarTolDataSource = m_tarTolFactory.CreateCurrentTarTolDataSource(job.JobID);
            DBTarTolDataSource templateTarTolDataSource = GetTarTolDataSourceToLoadFrom();
            
             // The front paper is also passed to StoreColors as the reference for generating
             // default tolerances.
             TargetColor paperTc = job.GetPaper();

            DBTarTolGeneratorUtility tarTolGeneratorUtility =
                new DBTarTolGeneratorUtility(
                    m_defaultSettingsFactory.CreateDefaultSettingsDataSource(),
                    new TarTolTargetCalculator(job.GetCompensationFactorForDotGain()));

            // Inks are stored per side, and each side has its own print contrast and standard
            // type. The back side uses the back paper.
            if (job is JobPerfecting)
            {
                StoreColors(((JobPerfecting)job).GetInkWellsInterface(true).GetAllInks(), 
                    sqlTrans, 
                    dbColorDataSource, 
                    htColorBarIds, 
                    currentTarTolDataSource, 
                    templateTarTolDataSource, 
                    job.GetDefaultDeltaECalculation(),
                    ((JobPerfecting)job).GetValidPrintContrast(true),
                    ((JobPerfecting)job).GetSideStandardType(true),
                    paperTc,
                    tarTolGeneratorUtility,
                    true);
                StoreColors(((JobPerfecting)job).GetInkWellsInterface(false).GetAllInks(), 
                            sqlTrans, 
                            dbColorDataSource, 
                            htColorBarIds, 
                            currentTarTolDataSource, 
                            templateTarTolDataSource, 
                            job.GetDefaultDeltaECalculation(),
                            ((JobPerfecting)job).GetValidPrintContrast(false),
                            ((JobPerfecting)job).GetSideStandardType(false),
                            job.GetPaperBack(),
                            tarTolGeneratorUtility,
                            false);
            }
            else
            {
                StoreColors(job.GetInkWellsInterface().GetAllInks(), 
                            sqlTrans, 
                            dbColorDataSource, 
                            htColorBarIds, 
                            currentTarTolDataSource, 
                            templateTarTolDataSource, 
                            job.GetDefaultDeltaECalculation(),
                            job.GetValidPrintContrast(),
                            job.CurrentSideStandardType,
                            paperTc,
                            tarTolGeneratorUtility, 
                            true);
            }

            // Paper is stored after the inks into the same hashtable. For a perfecting job, a null
            // back paper is skipped inside StorePaper.
            if (job is JobPerfecting)
            {
                StorePaper(paperTc, 
                    sqlTrans, 
                    dbColorDataSource, 
                    htColorBarIds, 
                    currentTarTolDataSource,
                    templateTarTolDataSource,
                    job.GetDefaultDeltaECalculation(),
                    ((JobPerfecting)job).GetValidPrintContrast(true),
                    ((JobPerfecting)job).GetSideStandardType(true),
                    tarTolGeneratorUtility,
                    true);
                StorePaper(((JobPerfecting)job).GetPaperBack(), 
                    sqlTrans, 
                    dbColorDataSource, 
                    htColorBarIds,
                    currentTarTolDataSource,
                    templateTarTolDataSource,
                    job.GetDefaultDeltaECalculation(),
                    ((JobPerfecting)job).GetValidPrintContrast(false),
                    ((JobPerfecting)job).GetSideStandardType(false),
                    tarTolGeneratorUtility,
                    false);
            }
            else
            {
                StorePaper(paperTc, 
                    sqlTrans, 
                    dbColorDataSource, 
                    htColorBarIds,
                    currentTarTolDataSource,
                    templateTarTolDataSource,
                    job.GetDefaultDeltaECalculation(),
                    job.GetValidPrintContrast(),
                    job.CurrentSideStandardType,
                    tarTolGeneratorUtility,
                    true);
            }
            
            ProjectLibrary.DBProjectDataSource projectDataSource
                = m_projectFactory.CreateCurrentProjectDataSource(jobName, job.JobID, iPressID, htColorBarIds, htColorBarSideIds
                    , _configurationSettings, _pressToolINIFile, _ats2INIFile);
            // The project is converted from the job only after the JobID is set, so the conversion
            // sees the new ID.
            JobData.Project prj = new JobToProjectConverter(new PressToolGraphOptions(_pressToolINIFile)).Convert(job);

            //Need to append sides of ink well in code to fix bottom
            //in color table.
            for (int i = 0; i < prj.ArrStrFrontInkColorNames.Length; i++)
            {
                // Renaming is done only where a library name exists, which means the ink well is
                // not empty. The well number is one-based, so index 0 becomes well 1. These names
                // must match the ones StoreColors stored, or the project cannot find its colours.
                if (prj.ArrStrFrontColorLibraryNames[i] != null)
                {
                    prj.ArrStrFrontInkColorNames[i] 
                        = TargetColorNamer.CreateSheetSideInkWellSolidColorName(
                        TargetColorNamer.RemoveSheetSideInkWellStringFromColorName(prj.ArrStrFrontInkColorNames[i]), true, i + 1);
                }
            }
            
            // This assumes ArrStrBackInkColorNames is not null. For non-perfecting jobs, that
            // depends on what the Project constructor initialises it to.
            for (int i = 0; i < prj.ArrStrBackInkColorNames.Length; i++)
            {
                if (prj.ArrStrBackColorLibraryNames[i] != null)
                {
                    prj.ArrStrBackInkColorNames[i] =
                        TargetColorNamer.CreateSheetSideInkWellSolidColorName(
                        TargetColorNamer.RemoveSheetSideInkWellStringFromColorName(prj.ArrStrBackInkColorNames[i]), false, i + 1);
                }
            }
                
            // Any existing side suffix is stripped before the side is appended. For example, a
            // name that already carries a front suffix gets exactly one suffix, not two.
            prj.StrPaperReflColName = TargetColorNamer.CreateSheetSidePaperColorName(
                TargetColorNamer.RemoveSheetSideFromPaperName(prj.StrPaperReflColName), true);

            // The back paper name is set only for perfecting jobs. Otherwise it stays null and is
            // left alone.
            if (prj.StrBackPaperReflColName != null)
            {
                prj.StrBackPaperReflColName
                    = TargetColorNamer.CreateSheetSidePaperColorName(TargetColorNamer.RemoveSheetSideFromPaperName(
                    prj.StrBackPaperReflColName), false);
            }

            // StoreProject assigns the sheet side IDs. The job's side IDs, the standard types and
            // the ink key states below all need these IDs.
            projectDataSource.StoreProject(prj, sqlTrans);
            job.SetSheetSideID(prj.iSheetSideIDFront);
            if (job is JobPerfecting)
            {
                ((JobPerfecting)job).SetSheetSideID(prj.iSheetSideIDBack, false);
            }

            if (job is JobPerfecting)
            {
                jobDataSource.SetStandardType(prj.iSheetSideIDFront, ((JobPerfecting)job).GetSideStandardType(true), sqlTrans);
                jobDataSource.SetStandardType(prj.iSheetSideIDBack, ((JobPerfecting)job).GetSideStandardType(false), sqlTrans);
            }
            else
            {
                jobDataSource.SetStandardType(prj.iSheetSideIDFront, job.CurrentSideStandardType, sqlTrans);
            }

            m_sheetsDataSourceFactory.CreateDBSheetsDataSource();
            jobDataSource.AddInkWellKeysOffStatus(sqlTrans, prj.iSheetSideIDFront, job.GetInkWellKeyStatusTracker().GetInkKeyStatus());
            if (job is JobPerfecting)
            {
                jobDataSource.AddInkWellKeysOffStatus(sqlTrans, prj.iSheetSideIDBack, ((JobPerfecting) job).GetInkWellKeyStatusTracker(false).GetInkKeyStatus());
            }

            // Target and tolerance upload comes last, because it needs the JobID, and the
            // generator is chosen by the subclass.
            ITarTolGenerator tarTolGenerator = GetTarTolGenerator(job);

            DBTarTolsUploader tarTolsUploader = new DBTarTolsUploader(job.JobID, tarTolGenerator);

            if (job is JobPerfecting)
            {
                tarTolsUploader.UploadTarTols(job.GetColorBarDefinitions(), job.GetInkWellsInterface(), job.GetPaper(),
                job.GetDefaultDeltaECalculation(), ((JobPerfecting)job).GetValidPrintContrast(true), ((JobPerfecting)job).GetSideStandardType(true), true,
                sqlTrans);
                tarTolsUploader.UploadTarTols(((JobPerfecting)job).GetColorBarDefinitionsBack(), ((JobPerfecting)job).GetInkWellsInterfaceBack(),
                    ((JobPerfecting)job).GetPaperBack(),
                    job.GetDefaultDeltaECalculation(), ((JobPerfecting)job).GetValidPrintContrast(false), ((JobPerfecting)job).GetSideStandardType(false), false,
                    sqlTrans);
            }
            else
            {
                tarTolsUploader.UploadTarTols(job.GetColorBarDefinitions(), job.GetInkWellsInterface(), job.GetPaper(), 
                    job.GetDefaultDeltaECalculation(), job.GetValidPrintContrast(), job.CurrentSideStandardType, true, sqlTrans);
            }
        }
		
		/// <summary>
		/// Uploads the job to the database.  Upon a successful upload, the job will have its
		/// ID set.  Upon upload failure (exceptions), no changes will be committed to the database.
		/// </summary>
		/// <param name="job">The job to upload.</param>
		public virtual void Upload(Job job)
		{
			// On any exception the whole upload is rolled back and the exception is rethrown, so
			// the database keeps no part of the job. The job object may still hold the new JobID.
			SqlTransaction trans = m_connection.BeginTransaction("UploadTransaction");
			try
			{
				Upload(job, trans);
				trans.Commit();					
			}
			catch
			{
				trans.Rollback();
				throw;
			}
		}
		
		/// <summary>
		/// Stores each non-empty ink as a solid colour named for its side and one-based well
		/// number, records its colour ID, and then stores a tolerance for each valid attribute.
		/// Null wells are skipped, but they still advance the well number.
		/// </summary>
		protected static void StoreColors(Ink[] inks, SqlTransaction sqlTrans, DBColorDataSource colorDataSource, Hashtable htCoIds, 
            DBTarTolDataSource currentTarTolDataSource, DBTarTolDataSource templateTarTolDataSource, 
            EDeltaECalculation deltaECalculation, IValidPrintContrast validPrintContrast, EStandardType jobStandardType, TargetColor paperTc, 
            DBTarTolGeneratorUtility tarTolGeneratorUtility, bool bIsFrontSide)
		{
			for (int i = 0; i < inks.Length; i++)
			{
				if (inks[i] != null)
				{
					string strColorName = inks[i].InkUniqueName;
					string newColorName = TargetColorNamer.CreateSheetSideInkWellSolidColorName(
                        TargetColorNamer.RemoveSheetSideInkWellStringFromColorName(strColorName), bIsFrontSide, i + 1);
					string strColorGroupName = inks[i].ColorLibraryName;

                    TargetColor tc = TargetColor.CreateSolid(
                            newColorName, 
							strColorGroupName,
							inks[i].GetInkColor(),
							inks[i].DensityResponse,
							inks[i].StandardType
						);
                        
	                int iColorID = colorDataSource.StoreTargetColor(tc, sqlTrans);
                    // A later entry with the same name and group overwrites an earlier one.
                    htCoIds[new ColorKey(newColorName, strColorGroupName)] = iColorID;

                    // The template lookup uses the original ink name, not the side-specific name,
                    // because the template data is keyed by the unsuffixed name.
                    StoreTarTols(currentTarTolDataSource, templateTarTolDataSource, iColorID, tc, paperTc, strColorName, strColorGroupName, 
                            tarTolGeneratorUtility, validPrintContrast, jobStandardType,
                            sqlTrans);
				}
			}
		}

        protected static void StoreTarTols(DBTarTolDataSource currentTarTolDataSource, DBTarTolDataSource templateTarTolDataSource, int iColorID, TargetColor currentTc, 
            TargetColor paperTc, string strTemplateColorName, string strColorGroupName, DBTarTolGeneratorUtility tarTolGeneratorUtility, IValidPrintContrast validPrintContrast,
            EStandardType jobStandardType, SqlTransaction sqlTrans)
        {
            // Only the attributes that are valid for this print contrast and standard type get a
            // tolerance row.
            EAttributeType[] attributes = currentTc.GetValidAttributeTypes(validPrintContrast, jobStandardType);
            foreach (EAttributeType attrType in attributes)
            {
                TarTolData tarTolData;
                try
                {
                    // Any exception from the template lookup means there is no stored tolerance.
                    // In that case a default is generated, so each valid attribute always gets a
                    // row.
                    tarTolData = templateTarTolDataSource.LoadTarTolData(strTemplateColorName, strColorGroupName,
                                                                         attrType, sqlTrans);
                }
                catch (Exception)
                {
                    //if attribute tol failed to load, regenerate the tol.
                    tarTolData = tarTolGeneratorUtility.GenerateDefaultTarTol(currentTc, attrType, paperTc,
                                                                              sqlTrans);
                }
                currentTarTolDataSource.StoreTarTolData(tarTolData, iColorID, attrType, sqlTrans);
            }
        }
		
		/// <summary>
		/// A null paper stores nothing. When the paper is not null, it is named with a side suffix
		/// and gets tolerances the same way inks do, using itself as the paper reference.
		/// </summary>
		protected static void StorePaper(TargetColor paper, SqlTransaction sqlTrans, DBColorDataSource colorDataSource, Hashtable htCoIds, 
            DBTarTolDataSource currentTarTolDataSource, DBTarTolDataSource templateTarTolDataSource,
            EDeltaECalculation deltaECalculation, IValidPrintContrast validPrintContrast, EStandardType jobStandardType, DBTarTolGeneratorUtility tarTolGeneratorUtility,
            bool bIsFrontSide)
		{
			if (paper != null)
			{
                string strColorName = paper.ColorName;
                string newColorName = TargetColorNamer
                    .CreateSheetSidePaperColorName(TargetColorNamer.RemoveSheetSideFromPaperName(strColorName), bIsFrontSide);
				string strColorGroupName = paper.ColorGroupName;
                TargetColor tc = TargetColor.CreatePaper(
					newColorName,
                    paper.ColorGroupName,
                    paper.ColorData,
                    paper.DensityResponse,
					paper.StandardType
				);
					
				int iColorID = colorDataSource.StoreTargetColor(tc, sqlTrans);
                htCoIds[new ColorKey(newColorName, strColorGroupName)] = iColorID;

                StoreTarTols(currentTarTolDataSource, templateTarTolDataSource, iColorID, tc, paper, strColorName, strColorGroupName, 
                    tarTolGeneratorUtility, validPrintContrast, jobStandardType,
                            sqlTrans);
            }
		}
		
		/// <summary>
		/// This expects an array of at least two entries. Index 0 is the bottom tier and is always
		/// stored; index 1 is the top tier and may be null.
		/// </summary>
		protected static void StoreColorBarDefinitions(ColorBar.ColorBarDefinition[] cbDef, SqlTransaction sqlTrans, DBColorBarDataSource cbDataSource, 
		    Hashtable htColorBarIds, bool bIsFront)
		{
			htColorBarIds[new TColorBarIdentifier(cbDef[0].Name, EColorBarTier.BOTTOM, bIsFront)] = 
			     cbDataSource.StoreColorBarDefinition(cbDef[0], sqlTrans);
			if (cbDef[1] != null)
			{
				htColorBarIds[new TColorBarIdentifier(cbDef[1].Name, EColorBarTier.TOP, bIsFront)] =
					 cbDataSource.StoreColorBarDefinition(cbDef[1], sqlTrans);
			}
		}
	}
}
