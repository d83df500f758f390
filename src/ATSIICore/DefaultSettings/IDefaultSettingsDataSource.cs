using ATSIICore.TargetTolerance;

namespace ATSIICore.DefaultSettings
{
	/// <summary>
	/// The default settings new targets are built from: tint percentages, tolerances per
	/// attribute and patch type, gray balance percentages, print contrast and delta E formula.
	/// </summary>
	public interface IDefaultSettingsDataSource
	{
		TarTolData LoadDefaultTargetTolerance(EAttributeType eAttributeType, ColorBar.EPatchType ePatchType);
		void StoreDefaultTargetTolerance(TarTolData tarTolData, EAttributeType eAttributeType, ColorBar.EPatchType ePatchType);
		int GetDefaultPrintContrast();
		GrayBalanceTintValues LoadDefaultGrayBalancePercents(EGrayBalanceType eGrayBalanceType);
		void StoreDefaultGrayBalancePercents(GrayBalanceTintValues tGrayBalanceTintValues, EGrayBalanceType eGrayBalanceType);
		EDeltaECalculation DefaultDeltaECalculation { get; set; }
		int[] LoadDefaultTintPercents();
		void StoreDefaultTintPercents(int[] arrPercents);
	}
}
