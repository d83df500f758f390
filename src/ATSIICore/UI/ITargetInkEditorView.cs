using System.Collections.Generic;
using System.Windows.Forms;
using AlraLio.UI.Scalable.Form;
using ATSIICore.Targets;
using Handheld;

namespace ATSIICore.UI
{
	/// <summary>
	/// The ink target editor dialog as TargetShower sees it.
	/// </summary>
	public interface ITargetInkEditorView : IWin32Window, IKeyCallThrough
	{
		/// <summary>
		/// True when the user closed the dialog with "save and create another".
		/// </summary>
		bool CreateAnotherTargetNext { get; }

		void SetDensityVisibleControls(bool bVisible);

		void SetEditableTarTols(List<EAttributeType> editableTargetTypes, List<EAttributeType> editableActionToleranceTypes, List<EAttributeType> editableControlToleranceTypes);

		void SetFilterEditable(bool bEditable);

		void SetOKButtonText(string text);

		void SetSaveAndCreateAnotherVisible(bool bVisible);

		void SetTargetInk(TargetInk targetInk);

		DialogResult ShowDialog();

		/// <summary>
		/// Takes the colour of a handheld reading as the ink's target colour.
		/// </summary>
		void UpdateTargetFromHandheldData(HandheldData data);
	}
}
