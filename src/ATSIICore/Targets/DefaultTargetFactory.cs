using System;
using ATSIICore.DefaultSettings;
using ATSIICore.TargetTolerance;

namespace ATSIICore.Targets
{
	/// <summary>
	/// Builds targets from the default settings: the default tint percentages and delta E
	/// formula, and for every attribute of every colour a copy of the default tolerance for that
	/// attribute and patch type. The targets themselves are filled in by TarTolTargetCalculator.
	/// </summary>
	public class DefaultTargetFactory
	{
		private readonly IDefaultSettingsDataSource m_defaultSettingsDataSource;
		private readonly IValidPrintContrast m_validPrintContrast;
		private readonly ITargetFactory m_targetFactory = new TargetFactory();

		public DefaultTargetFactory(IDefaultSettingsDataSource defaultSettingsDataSource, IValidPrintContrast validPrintContrast)
		{
			if (defaultSettingsDataSource == null)
			{
				throw new ArgumentNullException("defaultSettingsDataSource");
			}
			if (validPrintContrast == null)
			{
				throw new ArgumentNullException("validPrintContrast");
			}
			m_defaultSettingsDataSource = defaultSettingsDataSource;
			m_validPrintContrast = validPrintContrast;
		}

		public TargetInk CreateDefaultTargetInk(TargetColor solidTargetColor)
		{
			return SetDefaultTolerances(m_targetFactory.CreateTargetInk(solidTargetColor,
				m_defaultSettingsDataSource.LoadDefaultTintPercents(),
				m_defaultSettingsDataSource.DefaultDeltaECalculation, m_validPrintContrast));
		}

		public TargetPaper CreateDefaultTargetPaper(TargetColor paperTargetColor)
		{
			return SetDefaultTolerances(m_targetFactory.CreateTargetPaper(paperTargetColor, m_defaultSettingsDataSource.DefaultDeltaECalculation));
		}

		public TargetOverprint CreateDefaultTargetOverprint(TargetColor overprintTargetColor)
		{
			return SetDefaultTolerances(m_targetFactory.CreateTargetOverprint(overprintTargetColor, m_defaultSettingsDataSource.DefaultDeltaECalculation));
		}

		public Target3ColorOverprint CreateDefaultTarget3ColorOverprint(TargetColor overprintTargetColor)
		{
			return SetDefaultTolerances(m_targetFactory.CreateTarget3ColorOverprint(overprintTargetColor, m_defaultSettingsDataSource.DefaultDeltaECalculation));
		}

		public TargetGrayBalance CreateDefaultTargetGrayBalance(TargetColor graybalanceTargetColor)
		{
			return SetDefaultTolerances(m_targetFactory.CreateTargetGrayBalance(graybalanceTargetColor, m_defaultSettingsDataSource.DefaultDeltaECalculation));
		}

		/// <summary>
		/// Each attribute gets its own copy, so changing one target never changes another.
		/// </summary>
		private T SetDefaultTolerances<T>(T target) where T : Target
		{
			foreach (TargetColor tc in target.GetTargetColors())
			{
				foreach (EAttributeType eAttributeType in target.GetAttributeTypes(tc))
				{
					target[tc, eAttributeType] = (TarTolData)m_defaultSettingsDataSource.LoadDefaultTargetTolerance(eAttributeType, tc.ColorType).Clone();
				}
			}
			return target;
		}
	}
}
