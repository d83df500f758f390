/*
 * Project data source tied to one existing job in the current database, identified by the job ID,
 * press ID and name given at construction. The color bar, color and notes sources it returns are
 * all built for that job ID. Load and store commands get the job and press IDs, and color and
 * color bar names are turned into IDs through the two tables passed in. Renaming, removing and
 * listing projects throw NotImplementedException, and project details and notes are not written.
 * Profiling sources are the current-database kinds on the inherited connection.
 */
using System.Collections;
using System.Data.SqlClient;
using ATSIICore;
using ATSIICore.ColorLibrary;
using ATSIICore.JobLoading;
using ATSIICore.Jobs;
using ATSIICore.Measurement.Capricorn;
using ATSIICore.Notes;
using ATSIICore.PressUnit;
using ATSIICore.Profiling;
using ATSIICore.Util;
using ColorBar;
using JobData;
using AlraLio.ColorEnumerations;

namespace ProjectLibrary
{
	public class DBCurrentProjectDataSource : DBProjectDataSource
	{
		protected string m_strJobName;
		protected int m_iJobID;
		protected int m_iPressID;
		/// <summary>
		/// Keyed by ColorKey (color name, group). It supplies color IDs for ink wells and paper,
		/// and a missing key yields null from the Hashtable indexer.
		/// </summary>
		protected Hashtable m_htCoIDs;
		/// <summary>
		/// Keyed by TColorBarIdentifier (bar name, tier, front or back). It supplies color bar IDs
		/// for sheet sides.
		/// </summary>
		protected Hashtable m_htCbIDs;

		internal DBCurrentProjectDataSource(
            SqlConnection connection, 
			string strJobName,
			int iJobID,
			int iPressID,
			Hashtable htCoIDs,
			Hashtable htCbIDs,
            IConfigurationSettings configurationSettings,
            PressToolOptionsFromIniFile pressToolIniFile,
            ATS2IniFile ats2INIFile)
			: base(connection, configurationSettings, pressToolIniFile, ats2INIFile)
		{
			m_strJobName = strJobName;
			m_iJobID = iJobID;
			m_iPressID = iPressID;
			m_htCoIDs = htCoIDs;
			m_htCbIDs = htCbIDs;
		}

		public override int RenameProject(string strCurrentName, string strNewName)
		{
			throw new System.NotImplementedException("This call is not implemented for the Current Database.");
		}

        protected override ColorBarDataSource GetColorBarDataSource()
        {
			return GetColorBarDataSourceFactory().CreateCurrentColorBarDataSource(m_iJobID);
		}

        protected override ColorDataSource GetColorDataSource(
            EIllumObs illumObs, 
            EDensityStatus densityStatus, 
            EApplicationType applicationType)
		{
			return GetColorDataSourceFactory().CreateCurrentColorDataSource(m_iJobID, illumObs, densityStatus, applicationType);
		}
        
		protected override NotesDataSource GetNotesDataSource()
        {
			return GetNotesDataSourceFactory().CreateCurrentNotesDataSource(m_iJobID);
        }

		protected override string GetTableTypeForSProc()
		{
			return "";
		}

		protected override int GetJobID(SqlDataReader reader)
		{
			// The job ID comes from column pjjbID. GetOrdinal throws IndexOutOfRangeException if
			// the reader has no such column.
			return reader.GetInt32(reader.GetOrdinal("pjjbID"));
		}

		public override void RemoveProject(string strProject)
		{
			throw new System.NotImplementedException("This call is not implemented for the Current Database.");
		}

		/// <summary>
		/// Left empty, so storing a project writes no project details for the current database.
		/// </summary>
		protected override void StoreProjectDetailsImpl(Project project, SqlTransaction myTrans)
		{
		}

		public override Job CreateJobFromProject(
            Project project, 
            string strNewProjectName,
            PressLoader pressLoader, 
            bool bUseDensityOnlyWhenOKSheetNotSet,
            bool bIsAppDensityOnlyMode,
            bool bApplyColorbarShift,
            EApplicationType applicationType,
            IInstrumentOpticsType opticsType)
		{
			Job job = base.CreateJobFromProject(project, strNewProjectName, 
				pressLoader, bUseDensityOnlyWhenOKSheetNotSet, bIsAppDensityOnlyMode, bApplyColorbarShift, applicationType,
                opticsType);
			// Whatever name the base gave the job, it ends up with the job name passed to the
			// constructor.
			job.SetJobName(m_strJobName);
			return job;
		}

		protected override void AddParamsForProjectLoad(
			SqlParameterCollection collection, 
			string strProject)
		{
			base.AddParamsForProjectLoad(collection, strProject);
			// Base parameters are added first, then @jbID restricts the load to this job.
			collection.AddWithValue("@jbID", m_iJobID);
		}

		protected override void StoreProjectNotes(Project project, int iProjectID, SqlTransaction myTrans)
		{
		}

		public override ArrayList ListProjectNames()
		{
			throw new System.NotImplementedException("This call is not implemented for the Current Database.");
		}

        protected override void AddParamsForRemainingInfoInStoreProject(SqlCommand cmdRemainingInfo, Project project, int issIDFront, int issIDBack)
        {
            base.AddParamsForRemainingInfoInStoreProject(cmdRemainingInfo, project, issIDFront, issIDBack);

            cmdRemainingInfo.Parameters.Add(new SqlParameter("@jbID", m_iJobID));
            // @pjprID carries the press ID given at construction.
            cmdRemainingInfo.Parameters.Add(new SqlParameter("@pjprID", m_iPressID));
        }

        protected override void AddParamsForStoreInkWell(SqlCommand cmd, int issID, string strColorName, string strColorGroupName, int iInkWellNumber, bool bIwIsSelectedForMakeOK)
        {
            base.AddParamsForStoreInkWell(cmd, issID, strColorName, strColorGroupName, iInkWellNumber, bIwIsSelectedForMakeOK);

            cmd.Parameters.Add(new SqlParameter("@iwIsSelectedForMakeOK", bIwIsSelectedForMakeOK));

            // Both name and group are needed to build a key. For example, name "Cyan" with a null
            // group sends DBNull. A complete key absent from the table also gives null, which ??
            // turns into DBNull.
            if (strColorName != null && strColorGroupName != null)
            {
                ColorKey colorKey = new ColorKey(strColorName, strColorGroupName);
                cmd.Parameters.Add(new SqlParameter("@iwcoID", m_htCoIDs[colorKey] ?? System.DBNull.Value));
            }
            else
            {
                cmd.Parameters.Add(new SqlParameter("@iwcoID", System.DBNull.Value));
            }
        }

        protected override bool IsInkWellStoreAllowed(string strColorName)
        {
            // Returns true for every color name, null included, so every ink well is stored.
            return true;
        }

        /// <summary>
        /// Color bar and paper IDs come from tables built in the constructor. An unknown bottom bar
        /// key stores NULL. An unknown paper key passes a null value, and with AddWithValue the
        /// command then fails at execution.
        /// </summary>
        protected override void AddParamsForStoreSheetSide(SqlCommand cmd, string strPaperColorGroup, string strPaperColorName, string strColorBarNameTop, string strColorBarNameBottom, EColorbarLocation colorBarLocation, EAlignment alignment, double dWideTolFactor, bool bIsFront)
        {
            if(strColorBarNameTop != null)
            {
                // A non-null top bar name missing from the table passes a null value, the same as
                // an unknown paper key.
                cmd.Parameters.AddWithValue("@sscbIDTop", m_htCbIDs[new TColorBarIdentifier(strColorBarNameTop, EColorBarTier.TOP, bIsFront)]);
            }
            else
            {
                cmd.Parameters.AddWithValue("@sscbIDTop", System.DBNull.Value);
            }
            cmd.Parameters.Add(new SqlParameter("@sscbIDBottom", m_htCbIDs[new TColorBarIdentifier(strColorBarNameBottom, EColorBarTier.BOTTOM, bIsFront)] ?? System.DBNull.Value));
            cmd.Parameters.AddWithValue("@sscoPaperID", m_htCoIDs[new ColorKey(strPaperColorName, strPaperColorGroup)]);
            cmd.Parameters.AddWithValue("@jbID", m_iJobID);

            // These parameters are added before the base adds its own, so they come first in the
            // collection.
            cmd.Parameters.AddWithValue("@pssIsFront", bIsFront);

            base.AddParamsForStoreSheetSide(cmd, strPaperColorGroup, strPaperColorName, strColorBarNameTop, strColorBarNameBottom, colorBarLocation, alignment, dWideTolFactor, bIsFront);
        }

        protected override IProfilingOptionsDataSource GetProfilingOptionsDataSource()
        {
            return new DBCurrentProfilingOptionsDataSource(m_connection);
        }

        protected override IProfilingEnvironmentDataSource GetProfilingEnvironmentDataSource()
        {
            return new DBCurrentProfilingEnvironmentDataSource(m_connection);
        }

        protected override IProfilingTargetDataSource GetProfilingTargetDataSource()
        {
            return new DBCurrentProfilingTargetDataSource(m_connection);
        }

        protected override int StoreProfilingTarget(Project project, SqlTransaction myTrans)
        {
            // The target is looked up by the project's target ID, first in the template tables and
            // then in the current ones. The first match is added to the current tables, and the ID
            // returned by AddProfilingTargetItem is returned. If neither lookup finds the ID, the
            // result is -1.
            ProfilingTargetItem item = 
                ((IProfilingTargetDataSource)new DBTemplateProfilingTargetDataSource(m_connection)).GetProfilingTargetByID(myTrans, project.iProfilingTargetID);
            if (item != null)
            {
                return GetProfilingTargetDataSource().AddProfilingTargetItem(myTrans, item);
            }

            item = ((IProfilingTargetDataSource)new DBCurrentProfilingTargetDataSource(m_connection)).GetProfilingTargetByID(myTrans, project.iProfilingTargetID);
            if(item !=null)
            {
                return GetProfilingTargetDataSource().AddProfilingTargetItem(myTrans, item);
            }
            
            return -1;
        }

        protected override void ExtractInksByTableType(SqlDataReader reader, int iOrdinalInkNumber, bool[] selectedForMakeOKStatuses)
		{
			int iOrdining;
			iOrdining = reader.GetOrdinal("iwIsSelectedForMakeOK");
			// Ink numbers are 1-based, so ink 1 sets element 0. An ink number of 0, or one larger
			// than the array length, throws IndexOutOfRangeException.
			selectedForMakeOKStatuses[reader.GetInt32(iOrdinalInkNumber) - 1] = reader.GetBoolean(iOrdining);
		}
	}

}
