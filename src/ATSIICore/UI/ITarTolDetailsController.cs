using ATSIICore.Targets;

namespace ATSIICore.UI
{
	/// <summary>
	/// Shows the details of a target in the tabs of an ITabbedControl.
	/// </summary>
	public interface ITarTolDetailsController
	{
		event ModifyTarget eModifyTarget;

		event ModifiedTarget eModifiedSelectedTarget;

		void LoadTarTolDetails(Target inTarget, IValidPrintContrast validPrintContrast);

		void ReloadCurrentTabs();
	}
}
