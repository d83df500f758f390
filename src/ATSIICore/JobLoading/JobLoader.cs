using System;
using System.Data.SqlClient;
using ATSIICore.Jobs;
using ATSIICore.Measurement.Capricorn;
using ATSIICore.Util;
using AlraLio.Utility.DB;

namespace ATSIICore.JobLoading
{
	/// <summary>
	/// Creates, uploads and loads jobs; JobLoaderFromDB does this through the database.
	/// </summary>
	public abstract class JobLoader
	{
		public abstract Job CreateJob(string strProject, string strNewProjectName, string strJobName, bool bIsAppDensityOnlyMode,
			EApplicationType applicationType, IConfigurationSettings configurationSettings, IInstrumentOpticsType opticsType,
			PressToolOptionsFromIniFile pressToolIniFile, ATS2IniFile ats2INIFile);

		public abstract void UploadJob(Job job, IConfigurationSettings configurationSettings, PressToolOptionsFromIniFile pressToolIniFile, ATS2IniFile ats2INIFile);

		public abstract Job LoadExistingJob(string strProjectName, string strJobName, bool bIsAppDensityOnlyMode,
			EApplicationType applicationType, IConfigurationSettings configurationSettings, IInstrumentOpticsType opticsType,
			PressToolOptionsFromIniFile pressToolIniFile, ATS2IniFile ats2INIFile);

		public abstract Job LoadRunAgainJob(string strProjectName, string strJobName, string strNewProjectName, string strNewJobName,
			bool bIsAppDensityOnlyMode, EApplicationType applicationType, IConfigurationSettings configurationSettings,
			IInstrumentOpticsType opticsType, PressToolOptionsFromIniFile pressToolIniFile, ATS2IniFile ats2INIFile);

		/// <summary>
		/// Whether the template project of this name measures density only until an OK sheet is
		/// set; false when there is no such template project.
		/// </summary>
		protected bool LoadUseDensityOnlyDuringMakeReady(string strProjectName)
		{
			SqlCommand command = DBDataSourceHelper.CreateAndGetCommand(DataBaseConnectionSingleton.GetSqlConnection(),
				"sp_TemplateProjectUseDensityOnlyDuringMakeReadySelect");
			command.Parameters.Add(new SqlParameter("@pjName", strProjectName));
			object value = command.ExecuteScalar();
			return value != null && value != DBNull.Value && (bool)value;
		}
	}
}
