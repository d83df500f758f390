using System.Data.SqlClient;
using ATSIICore.ColorLibrary;
using ATSIICore.TargetTolerance;
using AlraLio.ColorEnumerations;
using AlraLio.Utility.DB;

namespace ATSIICore.Targets
{
    /// <summary>
    /// The TargetDataSourceFactory provides virtual methods that can be overridden to provide proper DI.
    /// Currently (As of 09/13/2007) the only database operation we intend to support is loading target templates.
    /// The only communication from client to the backend DB is from the single DB Connection defined in the
    /// .Net Application Config file.
    /// </summary>
    public class TargetDataSourceFactory
    {
        #region Protected Methods

        /// <summary>
        /// Gets the <see cref="System.Data.SqlClient.SqlConnection"/> singleton.
        /// This call never fails and never returns null. If an invalid connection
        /// string is defined in the App.Config it won't fail until an attempt is made to open
        /// the connection.
        /// </summary>
        /// <returns>The SqlConnection used for all DB Target operations.</returns>
        protected virtual SqlConnection GetConnection()
        {
            // Shared connection for every template load; a bad connection string only fails when
            // the connection is opened, not here.
            return DataBaseConnectionSingleton.GetSqlConnection();
        }

        /// <summary>
        /// Builds a new <see cref="ATSIICore.ColorLibrary.DBColorDataSource"/>
        /// </summary>
        /// <param name="illumObs">One of the supported Illumination Observer.</param>
        /// <param name="densityStatus">A density status or technology as specified in <see cref="ATSIICore.EApplicationType"/>.</param>
        /// <param name="applicationType">The target type</param>
        /// <returns>A new DBColorDataSource</returns>
        protected virtual DBColorDataSource
            GetDBTemplateColorDataSource(EIllumObs illumObs, EDensityStatus densityStatus,
            EApplicationType applicationType)
        {
            //Set up target layout
            ColorDataSourceFactory colorDataSourceFactory = new ColorDataSourceFactory();
            // Virtual so a test subclass can supply its own color data source instead of the
            // database one.
            return colorDataSourceFactory.CreateDBTemplateColorDataSource(illumObs, densityStatus, applicationType);
        }

        /// <summary>
        /// Virtual for the same reason: tests can replace the tolerance source with one that needs
        /// no database.
        /// </summary>
        protected virtual DBTarTolDataSource GetTarTolDataSource()
        {
            TarTolDataSourceFactory tarTolDataSourceFactory = new TarTolDataSourceFactory();
            return tarTolDataSourceFactory.CreateTemplateTarTolDataSource();
        }
        #endregion Protected Methods

        #region Interface Implementation
        /// <summary>
        /// Factory method that creates Template Target Data Source
        /// currently only supports DBTemplateTargetDataSource
        /// 
        /// Pass in all params instead of reading Props.Settig directly from inside this class.
        /// Otherwise we can't write isolated UT.
        /// </summary>
        /// <param name="deltaECalculation"><see cref="ATSIICore.EDeltaECalculation"/></param>
        /// <param name="illumObs">One of the supported Illumination Observer.</param>
        /// <param name="densityStatus">A density status or technology as specified in <see cref="ATSIICore.EApplicationType"/>.</param>
        /// <param name="validPrintContrast">The class that determines if a print contrast is valid.</param>
        /// <param name="applicationType">The target type</param>
        /// <returns>A new ITargetDataSource</returns>
        public virtual ITargetDataSource
            CreateTemplateTargetDataSource(
            EDeltaECalculation deltaECalculation,
            EIllumObs illumObs,
            EDensityStatus densityStatus,
            IValidPrintContrast validPrintContrast,
            EApplicationType applicationType)
        {
            // Only the database-backed template source is built; the caller sees it through
            // ITargetDataSource.
            return CreateDBTemplateTargetDataSource(deltaECalculation, illumObs, densityStatus, validPrintContrast, applicationType);
        }

        /// <summary>
        /// Pass in all params instead of reading Props.Settig directly from inside this class.
        /// Otherwise we can't write isolated UT.
        /// </summary>
        /// <param name="deltaECalculation"><see cref="ATSIICore.EDeltaECalculation"/></param>
        /// <param name="illumObs">One of the supported Illumination Observer.</param>
        /// <param name="densityStatus">A density status or technology as specified in <see cref="ATSIICore.EApplicationType"/>.</param>
        /// <param name="validPrintContrast">The class that determines if a print contrast is valid.</param>
        /// <param name="applicationType">The target type</param>
        /// <returns>A new DBTemplateTargetDataSource</returns>
        public virtual DBTemplateTargetDataSource
            CreateDBTemplateTargetDataSource(
            EDeltaECalculation deltaECalculation,
            EIllumObs illumObs,
            EDensityStatus densityStatus,
            IValidPrintContrast validPrintContrast,
            EApplicationType applicationType)
        {
            // Each overridable step is called on its own, so a subclass can replace the
            // connection, color source or tolerance source independently.
            SqlConnection connection = GetConnection();
            return new DBTemplateTargetDataSource(connection, GetDBTemplateColorDataSource(illumObs, densityStatus, applicationType),
                                                  GetTarTolDataSource(), deltaECalculation, validPrintContrast);
        }
        #endregion
    }
}
