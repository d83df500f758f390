using System.Data.SqlClient;
using AlraLio.ColorEnumerations;
using ATSIICore.ColorLibrary;
using ATSIICore.DefaultSettings;
using ATSIICore.Targets;

namespace ATSIICore.TargetTolerance
{
	/// <summary>
	/// For a job created from a template: a patch colour takes the target and tolerances the
	/// template library holds for a colour of its name and group, and the defaults where it
	/// holds none. Colours are stored with the new job.
	/// </summary>
	public class DBTarTolGeneratorTemplateToCurrent : ITarTolGenerator
	{
		private DBColorDataSource m_colorDataSource;
		private DBTarTolDataSource m_sourceTarTolDataSource;
		private DBTarTolGeneratorUtility m_utility;

		public DBTarTolGeneratorTemplateToCurrent(int iJobID, EDensityStatus eDensityStatus, EIllumObs eIllumObs, double dCompensationFactorForDotGain)
			: this(iJobID, new TarTolDataSourceFactory().CreateTemplateTarTolDataSource(), eDensityStatus, eIllumObs, dCompensationFactorForDotGain)
		{
		}

		/// <summary>
		/// For a generator that takes the stored targets from another source.
		/// </summary>
		protected DBTarTolGeneratorTemplateToCurrent(int iJobID, DBTarTolDataSource sourceTarTolDataSource, EDensityStatus eDensityStatus,
			EIllumObs eIllumObs, double dCompensationFactorForDotGain)
		{
			m_colorDataSource = new ColorDataSourceFactory().CreateCurrentColorDataSource(iJobID, eIllumObs, eDensityStatus, ApplicationOptions.ApplicationType);
			m_sourceTarTolDataSource = sourceTarTolDataSource;
			m_utility = new DBTarTolGeneratorUtility(new DefaultSettingsDataSourceFactory().CreateDefaultSettingsDataSource(),
				new TarTolTargetCalculator(dCompensationFactorForDotGain));
		}

		public int StoreTargetColor(TargetColor tc, SqlTransaction trans)
		{
			return m_colorDataSource.StoreTargetColor(tc, trans);
		}

		public TarTolData GenerateTarTol(TargetColor tc, EAttributeType eAttributeType, TargetColor paperTc, SqlTransaction trans)
		{
			TarTolData tarTolData = m_sourceTarTolDataSource.LoadTarTolData(tc.ColorName, tc.ColorGroupName, eAttributeType, trans, true);
			if (tarTolData == null)
			{
				tarTolData = m_utility.GenerateDefaultTarTol(tc, eAttributeType, paperTc, trans);
			}
			return tarTolData;
		}
	}
}
