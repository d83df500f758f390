using System.Collections.Generic;
using System.Windows.Forms;
using ATSIICore.Targets;
using ATSIICore.UI.TargetPanels;
using Handheld;

namespace ATSIICore.UI
{
	/// <summary>
	/// Edits a paper target in a PnlTargetPaper; a handheld reading becomes the paper's colour.
	/// </summary>
	public class DlgTargetPaperEditor : DlgTargetEditor, ITargetPaperEditorView
	{
		private readonly PnlTargetPaper m_pnlTargetPaper = new PnlTargetPaper();
		private TargetPaper m_targetPaper;

		public DlgTargetPaperEditor()
		{
			AddPanel(m_pnlTargetPaper);
		}

		public void SetTargetPaper(TargetPaper targetPaper)
		{
			m_targetPaper = targetPaper;
			m_pnlTargetPaper.SetTargetPaper(targetPaper);
		}

		public void SetEditableTarTols(bool allowLabChange, List<EAttributeType> editableTargetTypes, List<EAttributeType> editableActionToleranceTypes, List<EAttributeType> editableControlToleranceTypes)
		{
			m_pnlTargetPaper.SetEditableTarTols(allowLabChange, editableTargetTypes, editableActionToleranceTypes, editableControlToleranceTypes);
		}

		public void SetFilterEditable(bool bEditable)
		{
			m_pnlTargetPaper.SetFilterEditable(bEditable);
		}

		/// <summary>
		/// A density-only application hides the brightness and delta E items.
		/// </summary>
		public void SetDensityVisibleControls(bool bDensityOnly)
		{
			m_pnlTargetPaper.SetDensityOnlyVisibleItems(!bDensityOnly);
		}

		public void UpdateTargetFromHandheldData(HandheldData data)
		{
			m_targetPaper.TargetColor.ColorData = CreateColorData(data, m_targetPaper.TargetColor.ColorData);
			m_pnlTargetPaper.UpdateLABValues();
		}

		/// <summary>
		/// Confirming writes the edited L*a*b* into the target.
		/// </summary>
		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			if (DialogResult == DialogResult.OK)
			{
				m_pnlTargetPaper.UpdateValues();
			}
			base.OnFormClosing(e);
		}
	}
}
