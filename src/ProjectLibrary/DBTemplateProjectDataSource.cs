/*
 * Binds the shared project database logic to the template tables: procedure names use the word
 * "Template", a save first deletes any template of the same name, and inserts also send the press,
 * colour and colour-bar names. Profiling data sources are template versions, created anew on each
 * request over the same connection, and the profiling target is never written, only referenced by
 * the ID already on the project.
 */
using System;
using System.Data.SqlClient;
using ATSIICore;
using Jobs = ATSIICore.Jobs;
using JobData;
using ATSIICore.Profiling;
using ATSIICore.Util;
using System.Collections;

namespace ProjectLibrary
{
	public class DBTemplateProjectDataSource : DBProjectDataSource, ITemplateProjectDataSource
	{
		internal DBTemplateProjectDataSource( SqlConnection connection, IConfigurationSettings configurationSettings, PressToolOptionsFromIniFile pressToolIniFile, ATS2IniFile ats2INIFile)
            : base(connection, configurationSettings, pressToolIniFile, ats2INIFile)
		{ 
		}

		protected override string GetTableTypeForSProc()
		{
			return "Template";
		}

		public override void RemoveProject(String strProject)
		{
			if (strProject == null)
            {
				throw new ArgumentNullException("strProject");
			}
			// Deletes the template by name through a procedure named directly rather than through
			// GetTableTypeForSProc.
			DBDataSourceHelper.ExecuteCommand(m_connection, "sp_TemplateProjectsDelete",
				new String[] { "@pjName" }, 
				new String[] { strProject });
		}

		public override ArrayList ListProjectNames()
		{		
			// Returns the pjName column of every row sp_ListTemplateProjects yields.
			return DBDataSourceHelper.ListAllNames(m_connection, "sp_ListTemplateProjects", "pjName");
        }

		protected void DeleteExistingProject(SqlTransaction myTrans, Project project)
		{
			// if it already exists in DB, delete it first. We are going to delete anyway, we simply don't know about the target...
			// this is neccessary because of referential integrity problems
			// remove old project data, if it exists
			SqlCommand cmdProjRemove = DBDataSourceHelper.CreateAndGetCommand(m_connection, "sp_TemplateProjectsDelete");
			// The command must be attached to the pending transaction; SqlClient refuses to run a
			// command on a connection with a pending local transaction unless its Transaction is
			// set.
			cmdProjRemove.Transaction = myTrans;

			cmdProjRemove.Parameters.Add(new SqlParameter("@pjName", project.StrName));

			cmdProjRemove.ExecuteNonQuery();	
		}

		protected override void StoreProjectDetailsImpl( Project project, SqlTransaction myTrans )
		{
			// Clearing the old rows first lets the inserts that follow reuse the same project
			// name.
			DeleteExistingProject(myTrans, project);
		}

		protected override void AddParamsForRemainingInfoInStoreProject(SqlCommand cmdRemainingInfo, Project project, int issIDFront, int issIDBack)
		{
			base.AddParamsForRemainingInfoInStoreProject(cmdRemainingInfo, project, issIDFront, issIDBack);
			// The press is stored by its name.
			cmdRemainingInfo.Parameters.Add(new SqlParameter("@prName", project.StrPress));
		}

		protected override void AddParamsForStoreInkWell(SqlCommand cmd, int issID, String strColorName, String strColorGroupName, int iInkWellNumber, bool bIwIsSelectedForMakeOK)
		{
			base.AddParamsForStoreInkWell(cmd, issID, strColorName, strColorGroupName, iInkWellNumber, bIwIsSelectedForMakeOK);
			// Colour and library names are added after the base parameters, which ignore them.
			cmd.Parameters.Add(new SqlParameter("@coName", strColorName));
			cmd.Parameters.Add(new SqlParameter("@cogrName", strColorGroupName));
		}

		protected override void AddParamsForStoreSheetSide(SqlCommand cmd, String strPaperColorGroup, String strPaperColorName,
                                                                String strColorBarNameTop, String strColorBarNameBottom,
                                                                Jobs.EColorbarLocation colorBarLocation, ColorBar.EAlignment alignment, double dWideTolFactor, bool bIsFront)
		{
            // A null or empty top colour-bar name is sent as NULL, which loading turns back into
            // null.
            if (strColorBarNameTop == null || strColorBarNameTop.Length == 0)
            {
                cmd.Parameters.Add(new SqlParameter("@cbNameTop", System.DBNull.Value));
            }
            else
            {
                cmd.Parameters.Add(new SqlParameter("@cbNameTop", strColorBarNameTop));
            }
			cmd.Parameters.Add(new SqlParameter("@cbNameBottom", strColorBarNameBottom));
			cmd.Parameters.Add(new SqlParameter("@cogrPaperName", strPaperColorGroup));
			cmd.Parameters.Add(new SqlParameter("@coPaperName", strPaperColorName));
            // The base call comes last because it adds the gripper flag, alignment, tolerance
            // factor and return-value parameter.
            base.AddParamsForStoreSheetSide(cmd, strPaperColorGroup, strPaperColorName, strColorBarNameTop, strColorBarNameBottom,
                                                    colorBarLocation, alignment, dWideTolFactor, bIsFront);
		}

        protected override IProfilingOptionsDataSource GetProfilingOptionsDataSource()
        {
            // A new data source is built on each call; it shares this connection.
            return new DBTemplateProfilingOptionsDataSource(this.m_connection);
        }

        protected override IProfilingEnvironmentDataSource GetProfilingEnvironmentDataSource()
        {
            return new DBTemplateProfilingEnvironmentDataSource(this.m_connection);
        }

        protected override IProfilingTargetDataSource GetProfilingTargetDataSource()
        {
            return new DBTemplateProfilingTargetDataSource(this.m_connection);
        }

        protected override int StoreProfilingTarget(Project project, SqlTransaction myTrans)
        {
            return project.iProfilingTargetID;
        }

        /// <summary>
        /// Leaves every selected-for-make-OK flag at false, because template rows carry no such
        /// column in the load.
        /// </summary>
        protected override void ExtractInksByTableType(SqlDataReader reader, int iOrdinalInkNumber, bool[] selectedForMakeOKStatuses)
        {
        }
    }
}
