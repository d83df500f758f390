/*
 * Loads, saves and renames projects in a SQL Server database by calling stored procedures whose
 * names join "sp_", a table-type word supplied by the subclass, and an action such as
 * "ProjectsSelect". LoadProject reads five result sets from one select call in a fixed order, then
 * closes that reader before fetching notes and profiling data with separate calls.
 * StoreProjectDetails writes the parts in dependency order inside one transaction: sheet sides
 * first, then their ink wells, then the project row that refers to the sheet-side IDs, then notes
 * and profiling rows keyed by the new project ID. Subclasses shape each insert through the virtual
 * AddParams methods, which add to the parameters the base sends.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using JobData;
using ATSIICore;
using Jobs = ATSIICore.Jobs;
using ATSIICore.Util;
using ATSIICore.Profiling;

namespace ProjectLibrary
{
	/// <summary>
	/// All commands run on one connection handed in already open; nothing in this class opens or
	/// closes it, so its lifetime belongs to the caller.
	/// </summary>
	public abstract class DBProjectDataSource : ProjectDataSource
    {
		/// <summary>
		/// Every command and transaction created here uses this connection, so a transaction begun
		/// on it must be attached to each command that runs while it is pending.
		/// </summary>
		protected SqlConnection m_connection;							// connection between COM and DB

        /// <summary>
        /// Fails fast on a null connection or on any state other than Open, so later methods can
        /// run commands without checking the connection.
        /// </summary>
        protected DBProjectDataSource(SqlConnection connection, IConfigurationSettings configurationSettings, PressToolOptionsFromIniFile pressToolIniFile, ATS2IniFile ats2INIFile)
            : base(configurationSettings, pressToolIniFile, ats2INIFile)
        {
            if (connection == null)
            {
                throw new ArgumentNullException("connection");
            }
			m_connection = connection;
			if (m_connection.State != ConnectionState.Open)
            {
				throw new System.ArgumentException("A connection must be opened first before using the database." );
			}
		}

		/// <summary>
		/// Supplies the middle word of every procedure name, so returning "Template" turns the
		/// rename call into sp_TemplateProjectsRename and the select into
		/// sp_TemplateProjectsSelect.
		/// </summary>
		protected abstract string GetTableTypeForSProc();

        protected virtual void AddParamsForProjectLoad(SqlParameterCollection collection, String strProject)
        {
            collection.AddWithValue("@pjName", strProject);
        }
        
        public override int RenameProject(String strCurrentName, String strNewName)
        {
            if (strCurrentName == null)
            {
                throw new ArgumentNullException("strCurrentName");
            }
            if (strNewName == null)
            {
                throw new ArgumentNullException("strNewName");
            }
            int iRetVal = -1;
            SqlTransaction myTrans = null;

            try
            {
                myTrans = m_connection.BeginTransaction();

                SqlCommand command = DBDataSourceHelper.CreateAndGetCommandInATransaction(m_connection,
                    @"sp_" + GetTableTypeForSProc() + @"ProjectsRename", myTrans);

                AddRenameParams(command.Parameters, strCurrentName, strNewName);

                // The return-value parameter has to be on the command before execution, otherwise
                // the lookup of @RetVal below would find nothing.
                DBDataSourceHelper.AddRetValParamToCommand(command);
                command.ExecuteNonQuery();
                iRetVal = (int)command.Parameters["@RetVal"].Value;

                // Commit follows the read of @RetVal, so a NULL or non-integer return value makes
                // the cast throw and the rename is rolled back.
                myTrans.Commit();
            }
            catch (Exception)
            {
                myTrans.Rollback();
                throw;
            }
            return iRetVal;
        }

        protected virtual void AddRenameParams(SqlParameterCollection parameters, String strCurrentName, String strNewName)
        {
            parameters.AddWithValue("@pjName", strCurrentName);
            parameters.AddWithValue("@pjNewName", strNewName);
        }

        /// <summary>
        /// Fetches the profiling environment by project ID through the data source the subclass
        /// creates; LoadProject calls this only after the project ID has been read.
        /// </summary>
        protected virtual ProfilingEnvironmentItem ExtractProfilingEnvironment(int iProjectID)
        {
            return GetProfilingEnvironmentDataSource().GetProfilingEnvironmentByProjectFID(iProjectID);
        }

        /// <summary>
        /// Fetches the profiling options by project ID in the same way as the environment.
        /// </summary>
        protected virtual ProfilingOptionsItem ExtractProfilingOptions(int iProjectID)
        {
            return GetProfilingOptionsDataSource().GetProfilingOptionsByProjectFID(iProjectID);
        }

        /// <summary>
        /// Writes inside the caller's transaction and keys the row by project.iProjectID, so that
        /// ID must already hold the new project's ID.
        /// </summary>
        protected virtual void StoreProfilingEnvironment(Project project, SqlTransaction myTrans)
        {
            GetProfilingEnvironmentDataSource().AddProfilingEnvironmentItem(myTrans, project.iProjectID, project.rProfilingEnvironment);
        }

        /// <summary>
        /// Same rule as the environment store: it depends on project.iProjectID being set first.
        /// </summary>
        protected virtual void StoreProfilingOptions(Project project, SqlTransaction myTrans)
        {
            GetProfilingOptionsDataSource().AddProfilingOptionsItem(myTrans, project.iProjectID, project.rProfilingOptions);
        }

        /// <summary>
        /// One select call returns its result sets in this order: front inks, back inks, front
        /// sheet side, back sheet side, project row; each NextResult moves to the next, so
        /// reordering the reads below would map data onto the wrong fields.
        /// </summary>
        public override Project LoadProject(String strProject)
        {
            if (strProject == null)
            {
                throw new ArgumentNullException("strProject");
            }
            SqlDataReader reader = null;
            int				iProject				= -1;

            Project project = new Project(new PressToolGraphOptions(_pressToolINIFile));
            try
            {
                SqlCommand command = DBDataSourceHelper.CreateAndGetCommand(m_connection,
                    @"sp_" + GetTableTypeForSProc() + @"ProjectsSelect");

                AddParamsForProjectLoad(command.Parameters, strProject);
        
                reader = command.ExecuteReader();
                // The name comes from the argument, not from the returned row.
                project.StrName = strProject;
                ExtractInks(reader, out project.ArrStrFrontInkColorNames, out project.ArrStrFrontColorLibraryNames, out project.ArrSelectedForMakeOKStatusesFront);
                reader.NextResult();
                ExtractInks(reader, out project.ArrStrBackInkColorNames, out project.ArrStrBackColorLibraryNames, out project.ArrSelectedForMakeOKStatusesBack);
                
                reader.NextResult();
                this.ExtractSheetSideInfo(reader, out project.StrPaperReflLibName, out project.StrPaperReflColName, out project.StrColorBarFrontTop,
                                                out project.StrColorBarFrontBottom, out project.EColorBarLocationFront, out project.EColorBarAlignmentFront, out project.dWideToleranceFactorFront,
                                                out project.iSheetSideIDFront);

				// If the back sheet-side set has no rows, the back fields keep the defaults
				// ExtractSheetSideInfo assigns, such as a sheet-side ID of -1.
				reader.NextResult();
				this.ExtractSheetSideInfo(reader, out project.StrBackPaperReflLibName, out project.StrBackPaperReflColName, out project.StrColorBarBackTop,
												out project.StrColorBarBackBottom, out project.EColorBarLocationBack, out project.EColorBarAlignmentBack, out project.dWideToleranceFactorBack,
												out project.iSheetSideIDBack);
				
				reader.NextResult();
				
				// Only the first row of the project set is read; a missing row aborts the load
				// with a localized DataException before any field is filled.
				if ( !reader.Read() )
					throw new DataException(ResourceBundleATSIICore.GetResourceBundle().GetString("Project template not found") );

				project.StrPress	= reader.GetValue( reader.GetOrdinal("prName") ).ToString().Trim();

				// These direct casts need each column to be non-null and of the exact CLR type; a
				// NULL in any of them throws InvalidCastException.
				project.bMinusPaper									= (bool)		reader.GetValue( reader.GetOrdinal("pjUseMinusPaper") );
				project.EDensityStatus								= (AlraLio.ColorEnumerations.EDensityStatus)reader.GetValue( reader.GetOrdinal("pjDensityStatus") );
				project.EIllObs										= (AlraLio.ColorEnumerations.EIllumObs)reader.GetValue( reader.GetOrdinal("pjIllumObs") );
				project.BReStateAllSheetOnOk						= (bool)		reader.GetValue( reader.GetOrdinal("pjReStateAllSheetOnOK") );						
				project.BUseDensityOnlyDuringMakeReady				= (bool)		reader.GetValue( reader.GetOrdinal("pjUseDensityOnlyDuringMakeReady") );
				project.bAssumePaperBeforeFirstPatch				= (bool)		reader.GetValue( reader.GetOrdinal("pjAssumePaperBeforeFirstPatch") );
				project.EDeltaECalculation							= (EDeltaECalculation)reader.GetValue( reader.GetOrdinal("pjDefaultDeltaECalc") );
				project.dLDeltaECMC									= (double)		reader.GetValue( reader.GetOrdinal("pjLDeltaECMC") );
				project.dCDeltaECMC									= (double)		reader.GetValue( reader.GetOrdinal("pjCDeltaECMC") );
                project.dKLDeltaECIE94                              = (double)reader.GetValue(reader.GetOrdinal("pjKLDeltaECIE94"));
                project.dKCDeltaECIE94                              = (double)reader.GetValue(reader.GetOrdinal("pjKCDeltaECIE94"));
                project.dKLDeltaECIE2000                            = (double)reader.GetValue(reader.GetOrdinal("pjKLDeltaECIE2000"));
                project.dKCDeltaECIE2000                            = (double)reader.GetValue(reader.GetOrdinal("pjKCDeltaECIE2000"));
                project.dCompensationFactorForDotGain               = (double)reader.GetValue(reader.GetOrdinal("pjCompensationFactorForDotGain"));
                // target profiling
                project.iProfilingTargetID = (int)reader.GetValue(reader.GetOrdinal("pjProfilingTargetID"));
				// Read as an int and put on the project as its verbal colour type.
				int iVerbalColorType                                = (int)reader.GetValue(reader.GetOrdinal("pjVerbalColorType"));
				project.eVerbalColor = (EVerbalColorType)iVerbalColorType;
                // Unlike the columns above, a NULL sheet length is accepted and turned into -1.
                if (!reader.IsDBNull(reader.GetOrdinal("pjSheetLength")))
                {
                    project.DSheetLength = (double)reader.GetValue(reader.GetOrdinal("pjSheetLength"));
                }
                else
                {
                    project.DSheetLength = -1;
                }
				project.dAlignmentOffsetMM							= reader.GetDouble( reader.GetOrdinal("pjPaperAlignmentOffset") );
				project.eSheetAlignment								= (ESheetAlignment)reader.GetInt32( reader.GetOrdinal("pjPaperAlignmentOnPress") );
				// The base GetJobID returns -1 without touching the row; overrides may read a job
				// column from it.
				project.iJobID												= GetJobID(reader);
				iProject = reader.GetInt32( reader.GetOrdinal ("pjID") );
                project.iProjectID = iProject;
            }
            finally
            {
                // The reader is closed before the calls below because they run new commands on the
                // same connection.
                if (reader != null)
                {
                    reader.Close();
                }
            }

            // Notes and profiling data are loaded only after the main read succeeds, using the
            // project ID from the last result set.
            LoadProjectNotes(project, iProject);
            project.rProfilingEnvironment = this.ExtractProfilingEnvironment(project.iProjectID);
            project.rProfilingOptions = this.ExtractProfilingOptions(project.iProjectID);
            return project;
        }

        protected virtual int GetJobID(SqlDataReader reader)
        {
            return -1;
        }

        /// <summary>
        /// Fills three 16-slot arrays from the current result set, placing each row at iwNumber
        /// minus one, so a row with iwNumber 3 lands at index 2; wells without a row stay null or
        /// false, and an iwNumber outside 1 to 16 throws IndexOutOfRangeException.
        /// </summary>
        protected virtual void ExtractInks(SqlDataReader reader, out String[] inkNames, out String[] inkGroups, out bool[] selectedForMakeOKStatuses)
        {
            // Column ordinals are looked up once for the whole result set rather than for every
            // row.
            int iOrdinalColorName = reader.GetOrdinal("coName");
            int iOrdinalColorGroupName = reader.GetOrdinal("cogrName");
            int iOrdinalInkNumber = reader.GetOrdinal("iwNumber");

            inkNames = new String[16];
            inkGroups = new String[16];
            selectedForMakeOKStatuses = new bool[16];
            while (reader.Read())
            {
                inkNames[(int)reader.GetInt32(iOrdinalInkNumber) - 1] = reader.GetValue(iOrdinalColorName).ToString().Trim();
                inkGroups[(int)reader.GetInt32(iOrdinalInkNumber) - 1] = reader.GetValue(iOrdinalColorGroupName).ToString().Trim();
                // The selected-for-make-OK flag is set by the subclass; the template version
                // leaves every flag false.
                ExtractInksByTableType(reader, iOrdinalInkNumber, selectedForMakeOKStatuses);
            }
        }

        protected abstract void ExtractInksByTableType(SqlDataReader reader, int iOrdinalInkNumber, bool[] selectedForMakeOKStatuses);

        /// <summary>
        /// Reads at most one row of the current sheet-side set; the defaults assigned first are
        /// what the caller gets when the set is empty: null names, tolerance factor 1.0, automatic
        /// alignment, ID -1 and an invalid colour-bar location.
        /// </summary>
        private void ExtractSheetSideInfo(SqlDataReader reader, out string strPaperColorGroup, out string strPaperColorName,
                                                                 out string strColorBarNameTop, out string strColorBarNameBottom,
                                                                 out Jobs.EColorbarLocation eColorBarLocation, out ColorBar.EAlignment eAlignment,
                                                                 out double dWideTolFactor, out int iSheetSideID)
        {
            strPaperColorGroup = null;
            strPaperColorName = null;
            strColorBarNameTop = null;
            strColorBarNameBottom = null;
            dWideTolFactor = 1.0;
            eAlignment = ColorBar.EAlignment.AutoAlignment;
            iSheetSideID = -1;
            eColorBarLocation = Jobs.EColorbarLocation.COLORBAR_INVALID;
            if (reader.Read())
            {
                strPaperColorGroup = reader.GetValue(reader.GetOrdinal("cogrName")).ToString().Trim();
                strPaperColorName = reader.GetValue(reader.GetOrdinal("coName")).ToString().Trim();
                // Only the top colour-bar name maps DBNull to null; the bottom name is converted
                // with ToString with no DBNull check.
                Object objValue = reader.GetValue(reader.GetOrdinal("cbNameTop"));
                strColorBarNameTop = (objValue is System.DBNull) ? null : objValue.ToString().Trim();
                strColorBarNameBottom = reader.GetValue(reader.GetOrdinal("cbNameBottom")).ToString().Trim();
                // A false gripper flag means the colour bar is at the tail.
                if ((bool)reader.GetValue(reader.GetOrdinal("ssIsGripper")) == false)
                {
                    eColorBarLocation = Jobs.EColorbarLocation.COLORBAR_TAIL;
                }
                else
                {
                    eColorBarLocation = Jobs.EColorbarLocation.COLORBAR_GRIPPER;
                }
                // The tolerance factor must be a non-null double and the alignment an integer that
                // is cast to the enum.
                dWideTolFactor = (double)reader.GetValue(reader.GetOrdinal("ssWideTolFactor"));
                eAlignment = (ColorBar.EAlignment)reader.GetInt32(reader.GetOrdinal("ssCBAlignment"));
                iSheetSideID = reader.GetInt32(reader.GetOrdinal("ssID"));
            }
        }
        
        /// <summary>
        /// Copies each note text into project.ArrStrTags in row order, starting at slot 0; the
        /// project ID is passed to the procedure as its decimal text.
        /// </summary>
        protected virtual void LoadProjectNotes(Project project, int iProjectID)
        {
            if (project == null)
            {
                throw new ArgumentNullException("project");
            }

            SqlDataReader reader = null;

            try
            {
                reader = DBDataSourceHelper.ExecuteCommandAndGetReader(m_connection,
                    @"sp_" + GetTableTypeForSProc() + @"ProjectNotesSelect",
                    new String[] { "@pnpjID"}, 
                    new String[] {  iProjectID.ToString() });

                int index = 0;
                while(reader.Read())
                {
                    project.ArrStrTags[index] = reader.GetString(reader.GetOrdinal("notText"));
                    index++;
                }
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
        }

        /// <summary>
        /// Wraps the whole save in a transaction owned by this method: every insert commits
        /// together, or the first exception rolls all of them back and is rethrown.
        /// </summary>
        public override void StoreProject(Project project)
        {
            if (project == null)
            {
                throw new ArgumentNullException("project");
            }
            SqlTransaction myTrans = m_connection.BeginTransaction();
            try
            {
                this.StoreProjectDetails(project, myTrans);
                myTrans.Commit();
            }
            //catch exception and rollback
            catch (Exception)
            {
                myTrans.Rollback();
                throw;
            }
        }

        private int StoreProjectDetails(Project project, SqlTransaction myTrans)
        {
            // The subclass step runs before any insert; the template version deletes a stored
            // project with the same name here.
            this.StoreProjectDetailsImpl(project, myTrans);
            int iSheetFrontID = this.StoreSheetSideInfo(myTrans, project, true);
            // Each new sheet-side ID is written back onto the project as well as passed to the
            // project insert.
            project.iSheetSideIDFront = iSheetFrontID;
            StoreInkWell(myTrans, iSheetFrontID, project.ArrStrFrontInkColorNames, project.ArrStrFrontColorLibraryNames, project.ArrSelectedForMakeOKStatusesFront);
            //insert back sheet stuff
            int iSheetBackID = -1;
            // A back side is stored only when its bottom colour-bar name is non-empty; otherwise
            // iSheetBackID stays -1 and project.iSheetSideIDBack keeps its previous value.
            if (project.StrColorBarBackBottom != null && project.StrColorBarBackBottom.Length != 0)
            {
                iSheetBackID = this.StoreSheetSideInfo(myTrans, project, false);
                project.iSheetSideIDBack = iSheetBackID;
                StoreInkWell(myTrans, iSheetBackID, project.ArrStrBackInkColorNames, project.ArrStrBackColorLibraryNames, project.ArrSelectedForMakeOKStatusesBack);
            }
            SqlCommand RemainingInfo = DBDataSourceHelper.CreateAndGetCommandInATransaction(m_connection,
                @"sp_" + GetTableTypeForSProc() + @"ProjectsInsert", myTrans);
            this.AddParamsForRemainingInfoInStoreProject(RemainingInfo, project, iSheetFrontID, iSheetBackID);

            // The return-value parameter receives the new project ID once the insert runs.
            DBDataSourceHelper.AddRetValParamToCommand(RemainingInfo);

            // The profiling target ID is added here because
            // AddParamsForRemainingInfoInStoreProject does not send it; the template version
            // returns the ID already on the project.
            int iProfTargetID = this.StoreProfilingTarget(project, myTrans);          
            SqlParameter param = new SqlParameter();
            param.ParameterName = "@pjProfilingTargetID";
            param.SqlDbType = SqlDbType.Int;
            param.Value = iProfTargetID;
            RemainingInfo.Parameters.Add(param);
            
            RemainingInfo.ExecuteNonQuery();
            int iProject = (int)RemainingInfo.Parameters["@RetVal"].Value;
            this.StoreProjectNotes(project, iProject, myTrans);
			// The ID has to be on the project before the two profiling stores, which read
			// project.iProjectID as their key.
			project.iProjectID = iProject;
            this.StoreProfilingEnvironment(project, myTrans);
            this.StoreProfilingOptions(project, myTrans);            
            return iProject;
        }

        protected abstract void StoreProjectDetailsImpl(Project project, SqlTransaction myTrans);

        protected abstract int StoreProfilingTarget(Project project, SqlTransaction myTrans);
        
        /// <summary>
        /// Replaces the project's notes: deletes every note row for the ID, then inserts one row
        /// per non-null entry of ArrStrTags, each with a fresh command in the same transaction;
        /// null slots are skipped, so gaps never become empty notes.
        /// </summary>
        protected virtual void StoreProjectNotes(Project project, int iProjectID, SqlTransaction myTrans)
        {
            if (project == null)
            {
                throw new ArgumentNullException("project");
            }
            SqlCommand Tags;
            //delete project tags
            Tags = DBDataSourceHelper.CreateAndGetCommandInATransaction(m_connection, 
                @"sp_" + GetTableTypeForSProc() + @"ProjectNotesDelete", myTrans);
            Tags.Parameters.AddWithValue("@pnpjID", iProjectID);
            Tags.ExecuteNonQuery();

            //add project tags
            foreach (String tag in project.ArrStrTags)
            {
                if (tag != null)
                {
                    Tags = DBDataSourceHelper.CreateAndGetCommandInATransaction(m_connection, 
                        @"sp_" + GetTableTypeForSProc() + @"ProjectNotesInsert", myTrans);
                    this.SetInsertProjectNoteInputParameters(tag, iProjectID, Tags.Parameters);
                    Tags.ExecuteNonQuery();
                }
            }
        }

        protected virtual void SetInsertProjectNoteInputParameters(String strNoteText, int iProjectID, SqlParameterCollection parameters)
        {
            parameters.AddWithValue("@notText", strNoteText);
            parameters.AddWithValue("@notType", (int)AuxiliaryNoteType.PROJECT_NOTE);
            parameters.AddWithValue("@pnpjID", iProjectID);
        }        

        /// <summary>
        /// Lets a caller that already holds a transaction include the save in it; unlike the
        /// one-argument overload it neither commits nor rolls back, and it returns the new project
        /// ID.
        /// </summary>
        public virtual int StoreProject( Project project, SqlTransaction myTrans )
		{
			return this.StoreProjectDetails(project, myTrans);
		}	

		/// <summary>
		/// Sends the project row's columns; subclasses append their own parameters after calling
		/// this, and the profiling target ID is added later by StoreProjectDetails.
		/// </summary>
		protected virtual void AddParamsForRemainingInfoInStoreProject(SqlCommand cmdRemainingInfo, Project project, int issIDFront, int issIDBack)
        {
            cmdRemainingInfo.Parameters.Add(new SqlParameter("@pjName", new System.Data.SqlTypes.SqlString(project.StrName)));
            cmdRemainingInfo.Parameters.Add(new SqlParameter("@pjUseMinusPaper", project.bMinusPaper));
            // Tracking info is not taken from the project; a new 50-byte array is sent.
            byte[] strTrackingInfo = new byte[50];
            cmdRemainingInfo.Parameters.Add(new SqlParameter("@pjTrackingInfo", strTrackingInfo));
            cmdRemainingInfo.Parameters.Add(new SqlParameter("@pjDensityStatus", (int)project.EDensityStatus));
            cmdRemainingInfo.Parameters.Add(new SqlParameter("@pjIllumObs", (int)project.EIllObs));
            cmdRemainingInfo.Parameters.Add(new SqlParameter("@pjReStateAllSheetOnOK", project.BReStateAllSheetOnOk));
            cmdRemainingInfo.Parameters.Add(new SqlParameter("@pjDefaultDeltaECalc", (int)project.EDeltaECalculation));
            cmdRemainingInfo.Parameters.Add(new SqlParameter("@pjUseDensityOnlyDuringMakeReady", project.BUseDensityOnlyDuringMakeReady));
            cmdRemainingInfo.Parameters.Add(new SqlParameter("@pjAssumePaperBeforeFirstPatch", project.bAssumePaperBeforeFirstPatch));
            cmdRemainingInfo.Parameters.Add(new SqlParameter("@pjssIDFront", issIDFront));
            // -1 is the value StoreProjectDetails uses when no back side was stored, so it goes to
            // the procedure as NULL rather than as an ID.
            if (issIDBack == -1)
                cmdRemainingInfo.Parameters.Add(new SqlParameter("@pjssIDBack", System.DBNull.Value));
            else
                cmdRemainingInfo.Parameters.Add(new SqlParameter("@pjssIDBack", issIDBack));
            // The job link is always sent as NULL.
            cmdRemainingInfo.Parameters.Add(new SqlParameter("@pjjbtgID", System.DBNull.Value));
            cmdRemainingInfo.Parameters.Add(new SqlParameter("@pjLDeltaECMC", project.dLDeltaECMC));
            cmdRemainingInfo.Parameters.Add(new SqlParameter("@pjCDeltaECMC", project.dCDeltaECMC));
            cmdRemainingInfo.Parameters.Add(new SqlParameter("@pjKLDeltaECIE94", project.dKLDeltaECIE94));
            cmdRemainingInfo.Parameters.Add(new SqlParameter("@pjKCDeltaECIE94", project.dKCDeltaECIE94));
            cmdRemainingInfo.Parameters.Add(new SqlParameter("@pjKLDeltaECIE2000", project.dKLDeltaECIE2000));
            cmdRemainingInfo.Parameters.Add(new SqlParameter("@pjKCDeltaECIE2000", project.dKCDeltaECIE2000));
            cmdRemainingInfo.Parameters.Add(new SqlParameter("@pjCompensationFactorForDotGain", project.dCompensationFactorForDotGain));
            cmdRemainingInfo.Parameters.Add(new SqlParameter("@pjVerbalColorType", (int)project.eVerbalColor));
            cmdRemainingInfo.Parameters.Add(new SqlParameter("@pjSheetLength", project.DSheetLength));
            // The offset is stored as a double, matching how loading reads it.
            cmdRemainingInfo.Parameters.Add(new SqlParameter("@pjPaperAlignmentOffset", project.dAlignmentOffsetMM));
            cmdRemainingInfo.Parameters.Add(new SqlParameter("@pjPaperAlignmentOnPress", (int)project.eSheetAlignment));
        }

        /// <summary>
        /// Picks the front or the back field set of the project by bIsSheetFront, inserts one sheet
        /// side with it and returns the new sheet-side ID.
        /// </summary>
        protected virtual int StoreSheetSideInfo(SqlTransaction myTrans, Project project, bool bIsSheetFront)
		{
			SqlCommand cmdInsertSheetInfoRow = DBDataSourceHelper.CreateAndGetCommandInATransaction(m_connection,
			    @"sp_" + GetTableTypeForSProc() + @"SheetSidesInsert", myTrans);
			int iSheetID = -1;
            if (bIsSheetFront)
            {
                iSheetID = this.StoreSheetSide(cmdInsertSheetInfoRow, project.StrPaperReflLibName, project.StrPaperReflColName, project.StrColorBarFrontTop,
                                                                        project.StrColorBarFrontBottom, project.EColorBarLocationFront,
                                                                        project.EColorBarAlignmentFront, project.dWideToleranceFactorFront, bIsSheetFront);
            }
            else
            {
                iSheetID = this.StoreSheetSide(cmdInsertSheetInfoRow, project.StrBackPaperReflLibName, project.StrBackPaperReflColName, project.StrColorBarBackTop,
                                                                        project.StrColorBarBackBottom, project.EColorBarLocationBack,
                                                                        project.EColorBarAlignmentBack, project.dWideToleranceFactorBack, bIsSheetFront);
            }
			return iSheetID;
		}

        protected virtual int StoreSheetSide(SqlCommand cmd, String strPaperColorGroup, String strPaperColorName,
                                                                String strColorBarNameTop, String strColorBarNameBottom,
                                                                Jobs.EColorbarLocation eColorBarLocation, ColorBar.EAlignment eAlignment, double dWideTolFactor, bool bIsFront)
        {
            this.AddParamsForStoreSheetSide(cmd, strPaperColorGroup, strPaperColorName, strColorBarNameTop, strColorBarNameBottom,
                                                    eColorBarLocation, eAlignment, dWideTolFactor, bIsFront);
            cmd.ExecuteNonQuery();
            return (int)cmd.Parameters["@RetVal"].Value;
        }

        protected virtual void AddParamsForStoreSheetSide(SqlCommand cmd, String strPaperColorGroup, String strPaperColorName,
                                                                String strColorBarNameTop, String strColorBarNameBottom,
                                                                Jobs.EColorbarLocation eColorBarLocation, ColorBar.EAlignment eAlignment, double dWideTolFactor, bool bIsFront)
        {
            // Only COLORBAR_GRIPPER stores true; TAIL and COLORBAR_INVALID both store false, which
            // loading reads back as TAIL.
            cmd.Parameters.Add(new SqlParameter("@ssIsGripper", (eColorBarLocation == Jobs.EColorbarLocation.COLORBAR_GRIPPER)));
            cmd.Parameters.Add(new SqlParameter("@ssCBAlignment", (int)eAlignment));
            cmd.Parameters.Add(new SqlParameter("@ssWideTolFactor", dWideTolFactor));
            // Subclass overrides add their own parameters before calling this, so the return-value
            // parameter is always added last.
            DBDataSourceHelper.AddRetValParamToCommand(cmd);
        }
		/// <summary>
		/// Store information about ink-wells, color names and color libraries. Ink numbers has to be valid {1, ... 16}.
		/// <param name="tran">Transaction.</param>
		/// <param name="issID">Sheet side id as the foreign key.</param>
		/// <param name="strArrColorNames">Color names</param>
		/// <param name="strArrColorGroupNames">Color library groups.</param>
		/// </summary>
        public void StoreInkWell(SqlTransaction tran, int issID, String[] strArrColorNames, String[] strArrColorGroupNames, bool[] selectedForMakeOKStatuses)
        {
            // Index i becomes ink-well number i + 1, so index 0 is well 1 and index 15 is well 16;
            // the group array must be at least as long as the names array, and the status array is
            // read only for slots with a non-null name.
            for (int i = 0; i < strArrColorNames.Length; i++)
            {
                // Each allowed slot gets its own insert command in the caller's transaction; with
                // the base rule, null names are skipped.
                if (this.IsInkWellStoreAllowed(strArrColorNames[i]))
                {
                    SqlCommand cmdInkWells = DBDataSourceHelper.CreateAndGetCommandInATransaction(m_connection,
                        @"sp_" + GetTableTypeForSProc() + @"InkWellsInsert", tran);
                    this.AddParamsForStoreInkWell(cmdInkWells, issID, strArrColorNames[i], strArrColorGroupNames[i], i + 1, (strArrColorNames[i]!=null)?selectedForMakeOKStatuses[i]:false);

                    cmdInkWells.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// The base allows any non-null colour name, so empty slots from the 16-slot load arrays
        /// are never written.
        /// </summary>
        protected virtual bool IsInkWellStoreAllowed(String strColorName)
        {
            return (strColorName != null);
        }

        /// <summary>
        /// The base sends only the sheet side, the well number and an always-true on flag; the
        /// colour name, group and selected flag are left to overrides.
        /// </summary>
        protected virtual void AddParamsForStoreInkWell(SqlCommand cmd, int issID, String strColorName, String strColorGroupName, int iInkWellNumber, bool bIwIsSelectedForMakeOK)
        {
            cmd.Parameters.Add(new SqlParameter("@iwssID", issID));
            cmd.Parameters.Add(new SqlParameter("@iwNumber", iInkWellNumber));
            cmd.Parameters.Add(new SqlParameter("@iwIsOn", true));
        }
    }
}
