using System;
using System.Data.SqlClient;
using ATSIICore.DefaultSettings;
using ATSIICore.Targets;

namespace ATSIICore.TargetTolerance
{
	/// <summary>
	/// A default target and tolerance for a colour with no stored one: the tolerances set for its
	/// attribute and patch type in the default settings, the target the calculator gives it over
	/// the paper.
	/// </summary>
	public class DBTarTolGeneratorUtility
	{
		private IDefaultSettingsDataSource m_defaultSettingsDataSource;
		private TarTolTargetCalculator m_calculator;

		public DBTarTolGeneratorUtility(IDefaultSettingsDataSource defaultSettingsDataSource, TarTolTargetCalculator calculator)
		{
			if (defaultSettingsDataSource == null)
			{
				throw new ArgumentNullException("defaultSettingsDataSource");
			}
			if (calculator == null)
			{
				throw new ArgumentNullException("calculator");
			}
			m_defaultSettingsDataSource = defaultSettingsDataSource;
			m_calculator = calculator;
		}

		public TarTolData GenerateDefaultTarTol(TargetColor tc, EAttributeType eAttributeType, TargetColor paperTc, SqlTransaction trans)
		{
			TarTolData tarTolData = (TarTolData)m_defaultSettingsDataSource.LoadDefaultTargetTolerance(eAttributeType, tc.ColorType).Clone();
			tarTolData.Target = m_calculator.GetDefaultTarget(tc, eAttributeType, paperTc);
			return tarTolData;
		}
	}
}
