using ATSIICore.DefaultSettings;
using ATSIICore.Targets;

namespace ATSIICore.TargetTolerance
{
	/// <summary>
	/// Works out the default targets of a Target's colours.
	/// </summary>
	public interface ITarTolTargetCalculator
	{
		void UpdateTargetWithDefaultValuesAndTarTols(Target target, TargetColor paperColor, IDefaultSettingsDataSource defaultSettingsDs);
		void UpdateTargetWithDefaultValuesWithDefaultPaper(Target target, bool bIsHandheldSpectroEye);
		void UpdateTargetWithDefaultValues(Target target, TargetColor paperColor);
		double GetDefaultTarget(TargetColor tc, EAttributeType attr, TargetColor paperColor);
	}
}
