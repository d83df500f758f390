/*
 * Builds the project data sources the job code reads from: three database-backed kinds (template,
 * color-correction template, and current job) and one read from an XML file. Each database creator
 * calls GetConnection once and passes the result as the first constructor argument, followed by
 * its own arguments and the shared configuration and INI-file objects. Every member is virtual, so
 * a subclass can swap the connection or replace any single data source. The XML path takes a file
 * name and a profiling target source and uses no database connection.
 */
using ATSIICore;
using AlraLio.Utility.DB;
using ATSIICore.Profiling;
using ATSIICore.Util;

namespace JobData
{

    public class ProjectDataSourceFactory
    {
        
        /// <summary>
        /// The only place the database creators get their connection, so overriding this one method
        /// redirects all three of them.
        /// </summary>
        protected virtual System.Data.SqlClient.SqlConnection GetConnection()
        {
            return DataBaseConnectionSingleton.GetSqlConnection();
        }

        public virtual ProjectDataSource CreateTemplateProjectDataSource(IConfigurationSettings configurationSettings, PressToolOptionsFromIniFile pressToolIniFile, ATS2IniFile ats2INIFile)
        {
            return new ProjectLibrary.DBTemplateProjectDataSource(GetConnection(), configurationSettings, pressToolIniFile, ats2INIFile);
        }

        public virtual ProjectDataSource CreateTemplateProjectDataSourceColorCorrection(ColorKeyLABMapper mapper, 
            bool bUseLookupColorsIllumObs, 
            IConfigurationSettings configurationSettings,
            PressToolOptionsFromIniFile pressToolIniFile,
            ATS2IniFile ats2INIFile
            )
        {
            return new ProjectLibrary.DBTemplateProjectDataSourceColorCorrection(GetConnection(), mapper, bUseLookupColorsIllumObs, configurationSettings, pressToolIniFile, ats2INIFile);
        }

        /// <summary>
        /// The two Hashtable arguments are handed straight to DBCurrentProjectDataSource without
        /// being checked or copied here.
        /// </summary>
        public virtual ProjectLibrary.DBProjectDataSource CreateCurrentProjectDataSource(string strJobName, int iJobID, int iPressID, System.Collections.Hashtable htCoIDs, System.Collections.Hashtable htCbIDs,
            IConfigurationSettings configurationSettings, PressToolOptionsFromIniFile pressToolIniFile, ATS2IniFile ats2INIFile)
        {
            return new ProjectLibrary.DBCurrentProjectDataSource(GetConnection(), strJobName, iJobID, iPressID, htCoIDs, htCbIDs, configurationSettings, pressToolIniFile, ats2INIFile);
        }

        /// <summary>
        /// Declared to return XMLProjectDataSource, but it always builds the private subclass
        /// below.
        /// </summary>
        public virtual XMLProjectDataSource CreateXMLProjectDataSource(string strFileName, IProfilingTargetDataSource profilingTargetDataSource, IConfigurationSettings configurationSettings, PressToolOptionsFromIniFile pressToolIniFile, ATS2IniFile ats2INIFile)
        {
            return new XMLTemplateProjectDataSource(strFileName, profilingTargetDataSource, configurationSettings, pressToolIniFile, ats2INIFile);
        }

        /// <summary>
        /// Adds no behavior of its own; its constructor only forwards every argument unchanged to
        /// the XMLProjectDataSource constructor.
        /// </summary>
        private class XMLTemplateProjectDataSource : XMLProjectDataSource
        {
            public XMLTemplateProjectDataSource(string str, IProfilingTargetDataSource profilingTargetDataSource, IConfigurationSettings configurationSettings, PressToolOptionsFromIniFile pressToolIniFile, ATS2IniFile ats2INIFile)
                : base(str, profilingTargetDataSource, configurationSettings, pressToolIniFile, ats2INIFile)
            {
            }
        }
    }
}
