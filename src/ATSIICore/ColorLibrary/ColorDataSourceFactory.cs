/*
 * Builds database-backed color data sources by pairing a SQL connection with library filter flags
 * taken from the application's configuration settings. Each Create method gets the connection from
 * GetConnection and the Pantone, ISO and G7 flags from the three filter methods, then passes them
 * all to a DBTemplateColorDataSource or DBCurrentColorDataSource. Because those helpers are
 * protected virtual, a subclass can replace the connection or any flag without changing the Create
 * methods.
 */
using System.Data.SqlClient;
using ATSIICore;
using AlraLio.ColorEnumerations;
using AlraLio.Utility.DB;

namespace ATSIICore.ColorLibrary
{
    public class ColorDataSourceFactory
    {
        /// <summary>
        /// GetConnection
        /// </summary>
        /// <returns></returns>
        protected virtual SqlConnection GetConnection( )
        {
            // Every data source created by this factory receives the connection returned here.
            return DataBaseConnectionSingleton.GetSqlConnection( );
        }

        /// <summary>
        /// GetFilterPantone
        /// </summary>
        /// <returns></returns>
        protected virtual bool GetFilterPantone( EApplicationType applicationType )
        {
            // Pantone libraries are filtered exactly when MIF is not enabled for the given
            // application type.
            return !ConfigurationSettingsFactory.GetConfigurationSettings( applicationType ).IsMIFEnabled( );
        }

        /// <summary>
        /// ShouldFilterIsoLibraries
        /// </summary>
        /// <returns></returns>
        protected virtual bool ShouldFilterIsoLibraries( EApplicationType applicationType )
        {
            // The settings are fetched once so that all three checks below read the same object.
            IConfigurationSettings settings = ConfigurationSettingsFactory.GetConfigurationSettings( applicationType );

            // && binds tighter than ||, so ISO libraries are filtered when the application is
            // Belrero in density-only mode, or whenever ISO is disabled.
            return settings.IsBelreroApplication( ) && settings.IsDensityOnly( ) || !settings.IsISOEnabled( );
        }

        /// <summary>
        /// ShouldFilterG7Libraries
        /// </summary>
        /// <returns></returns>
        protected virtual bool ShouldFilterG7Libraries( EApplicationType applicationType )
        {
            // G7 libraries are filtered whenever G7 is disabled for the application type.
            return !ConfigurationSettingsFactory.GetConfigurationSettings( applicationType ).IsG7Enabled( );
        }

        /// <summary>
        /// CreateTemplateColorDataSource
        /// </summary>
        /// <returns></returns>
        public virtual ColorDataSource CreateTemplateColorDataSource( EIllumObs illumObs, EDensityStatus densityStatus, EApplicationType applicationType )
        {
            // Template sources are always database-backed: this returns the
            // DBTemplateColorDataSource from CreateDBTemplateColorDataSource as the base type.
            return CreateDBTemplateColorDataSource( illumObs, densityStatus, applicationType );
        }

        /// <summary>
        /// CreateDBTemplateColorDataSource
        /// </summary>
        /// <param name="illumObs"></param>
        /// <param name="densityStatus"></param>
        /// <returns></returns>
        public virtual DBColorDataSource CreateDBTemplateColorDataSource( EIllumObs illumObs, EDensityStatus densityStatus, EApplicationType applicationType )
        {
            // Argument order is connection, illuminant/observer, density status, then the Pantone,
            // ISO and G7 flags, and each flag call reads the configuration settings separately.
            return new DBTemplateColorDataSource( GetConnection( ), illumObs, densityStatus, GetFilterPantone( applicationType ), ShouldFilterIsoLibraries( applicationType ), ShouldFilterG7Libraries( applicationType ) );
        }

        /// <summary>
        /// CreateCurrentColorDataSource
        /// </summary>
        /// <param name="iJobID"></param>
        /// <param name="illumObs"></param>
        /// <param name="densityStatus"></param>
        /// <returns></returns>
        public virtual DBColorDataSource CreateCurrentColorDataSource( int iJobID, EIllumObs illumObs, EDensityStatus densityStatus, EApplicationType applicationType )
        {
            // Takes the same arguments as the template source, with the job ID passed last.
            return new DBCurrentColorDataSource( GetConnection( ), illumObs, densityStatus, GetFilterPantone( applicationType ), ShouldFilterIsoLibraries( applicationType ), ShouldFilterG7Libraries( applicationType ), iJobID );
        }
    }
}
