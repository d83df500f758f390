using System.Collections.Generic;
using ATSIICore.Targets;
using ATSIICore.UI.TargetPanels;

namespace ATSIICore.UI
{
	/// <summary>
	/// Edits a three-colour overprint target in a PnlTarget3ColorOverprint.
	/// </summary>
	public class DlgTarget3ColorOverprintEditor : DlgTargetEditor
	{
		/// <summary>
		/// This one panel does all the editing, and every public method here only forwards to it.
		/// </summary>
		private readonly PnlTarget3ColorOverprint m_pnlTarget3ColorOverprint = new PnlTarget3ColorOverprint();

		public DlgTarget3ColorOverprintEditor()
		{
			AddPanel(m_pnlTarget3ColorOverprint);
		}

		public void SetTarget3ColorOverprint(Target3ColorOverprint target3ColorOverprint)
		{
			m_pnlTarget3ColorOverprint.SetTarget3ColorOverprint(target3ColorOverprint);
		}

		public void SetEditableTarTols(List<EAttributeType> editableTargetTypes, List<EAttributeType> editableActionToleranceTypes, List<EAttributeType> editableControlToleranceTypes)
		{
			m_pnlTarget3ColorOverprint.SetEditableTarTols(editableTargetTypes, editableActionToleranceTypes, editableControlToleranceTypes);
		}

		public void SetFilterEditable(bool bEditable)
		{
			m_pnlTarget3ColorOverprint.SetFilterEditable(bEditable);
		}

		/// <summary>
		/// A density-only application hides delta E.
		/// </summary>
		public void SetDensityVisibleControls(bool bDensityOnly)
		{
			// The panel receives the negation of bDensityOnly, so it gets true when the
			// application is not density-only.
			m_pnlTarget3ColorOverprint.SetDensityVisibleControls(!bDensityOnly);
		}
	}
}
