using System.Collections.Generic;
using ATSIICore.Targets;
using ATSIICore.UI.TargetPanels;

namespace ATSIICore.UI
{
	/// <summary>
	/// Edits a two-colour overprint target in a PnlTargetOverprint.
	/// </summary>
	public class DlgTargetOverprintEditor : DlgTargetEditor
	{
		/// <summary>
		/// All editing happens in this panel, and the public methods only forward to it.
		/// </summary>
		private readonly PnlTargetOverprint m_pnlTargetOverprint = new PnlTargetOverprint();

		public DlgTargetOverprintEditor()
		{
			AddPanel(m_pnlTargetOverprint);
		}

		public void SetTargetOverprint(TargetOverprint targetOverprint)
		{
			m_pnlTargetOverprint.SetTargetOverprint(targetOverprint);
		}

		public void SetEditableTarTols(List<EAttributeType> editableTargetTypes, List<EAttributeType> editableActionToleranceTypes, List<EAttributeType> editableControlToleranceTypes)
		{
			m_pnlTargetOverprint.SetEditableTarTols(editableTargetTypes, editableActionToleranceTypes, editableControlToleranceTypes);
		}

		public void SetFilterEditable(bool bEditable)
		{
			m_pnlTargetOverprint.SetFilterEditable(bEditable);
		}

		/// <summary>
		/// A density-only application hides delta E.
		/// </summary>
		public void SetDensityVisibleControls(bool bDensityOnly)
		{
			// The panel receives the negation of bDensityOnly, so it gets true when the
			// application is not density-only.
			m_pnlTargetOverprint.SetDensityVisibleControls(!bDensityOnly);
		}
	}
}
