using System.Collections.Generic;
using System.Windows.Forms;
using AlraLio.UI.Scalable.Form;
using ATSIICore.Targets;
using Handheld;

namespace ATSIICore.UI
{
	/// <summary>
	/// The paper target editor dialog as TargetShower sees it.
	/// </summary>
	public interface ITargetPaperEditorView : IWin32Window, IKeyCallThrough
	{
		void SetDensityVisibleControls(bool bVisible);

		void SetEditableTarTols(bool allowLabChange, List<EAttributeType> editableTargetTypes, List<EAttributeType> editableActionToleranceTypes, List<EAttributeType> editableControlToleranceTypes);

		void SetFilterEditable(bool bEditable);

		void SetOKButtonText(string text);

		void SetTargetPaper(TargetPaper targetPaper);

		DialogResult ShowDialog();

		/// <summary>
		/// Takes the colour of a handheld reading as the paper's target colour.
		/// </summary>
		void UpdateTargetFromHandheldData(HandheldData data);
	}
}
