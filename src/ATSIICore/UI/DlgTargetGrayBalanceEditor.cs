using System.Collections.Generic;
using AlraLio.ColorEnumerations.ColorStructs;
using ATSIICore.Targets;
using ATSIICore.UI.TargetPanels;

namespace ATSIICore.UI
{
	/// <summary>
	/// Edits a gray-balance target: its three densities, the gray balance range, delta E and the
	/// L*a*b* target.
	/// </summary>
	public class DlgTargetGrayBalanceEditor : DlgTargetEditor
	{
		private readonly PnlTarTolDataWidget m_pnlTarTolDensity1;
		private readonly PnlTarTolDataWidget m_pnlTarTolDensity2;
		private readonly PnlTarTolDataWidget m_pnlTarTolDensity3;
		private readonly PnlTarTolDataWidget m_pnlTarTolGrayBalance;
		private readonly PnlTarTolDataWidget m_pnlTarTolDeltaE;
		private readonly PnlEditableLABWidget m_pnlTarTolLAB;
		/// <summary>
		/// This is null until SetTargetGrayBalance is called. OnLABChanged writes into it, so a
		/// target must be set before the L*a*b* widget can report a change.
		/// </summary>
		private TargetGrayBalance m_targetGrayBalance;

		public DlgTargetGrayBalanceEditor()
		{
			// The three density rows carry the same caption, and rows appear in the order AddRow
			// is called.
			m_pnlTarTolDensity1 = AddRow("Density", new PnlTarTolDataWidget { Name = "m_pnlTarTolDensity1" });
			m_pnlTarTolDensity2 = AddRow("Density", new PnlTarTolDataWidget { Name = "m_pnlTarTolDensity2" });
			m_pnlTarTolDensity3 = AddRow("Density", new PnlTarTolDataWidget { Name = "m_pnlTarTolDensity3" });
			m_pnlTarTolGrayBalance = AddRow("Range", new PnlTarTolDataWidget { Name = "m_pnlTarTolGrayBalance" });
			m_pnlTarTolDeltaE = AddRow("Delta E", new PnlTarTolDataWidget { Name = "m_pnlTarTolDeltaE" });
			m_pnlTarTolLAB = AddRow("L*a*b*", new PnlEditableLABWidget { Name = "m_pnlTarTolLAB" });
			m_pnlTarTolLAB.eLABChangedEvent += OnLABChanged;
		}

		public void SetTargetGrayBalance(TargetGrayBalance targetGrayBalance)
		{
			m_targetGrayBalance = targetGrayBalance;
			m_pnlTarTolDensity1.SetTarTolData(targetGrayBalance.GrayBalanceDensity1TarTol);
			m_pnlTarTolDensity2.SetTarTolData(targetGrayBalance.GrayBalanceDensity2TarTol);
			m_pnlTarTolDensity3.SetTarTolData(targetGrayBalance.GrayBalanceDensity3TarTol);
			m_pnlTarTolGrayBalance.SetTarTolData(targetGrayBalance.GrayBalanceGrayBalanceTarTol);
			m_pnlTarTolDeltaE.SetTarTolData(targetGrayBalance.GrayBalanceDeltaETarTol);
			// Only the L, a and b targets are shown here; their tolerances are not edited in this
			// dialog.
			m_pnlTarTolLAB.SetLabValues(new CIELABCOORD(targetGrayBalance.GrayBalanceLTarTol.Target, targetGrayBalance.GrayBalanceATarTol.Target, targetGrayBalance.GrayBalanceBTarTol.Target));
		}

		public void SetEditableTarTols(List<EAttributeType> editableTargetTypes, List<EAttributeType> editableActionToleranceTypes, List<EAttributeType> editableControlToleranceTypes)
		{
			SetWidgetEditable(m_pnlTarTolDensity1, EAttributeType.ATTRIBUTE_GRAY_BALANCE_DENSITY_1, editableTargetTypes, editableActionToleranceTypes, editableControlToleranceTypes);
			SetWidgetEditable(m_pnlTarTolDensity2, EAttributeType.ATTRIBUTE_GRAY_BALANCE_DENSITY_2, editableTargetTypes, editableActionToleranceTypes, editableControlToleranceTypes);
			SetWidgetEditable(m_pnlTarTolDensity3, EAttributeType.ATTRIBUTE_GRAY_BALANCE_DENSITY_3, editableTargetTypes, editableActionToleranceTypes, editableControlToleranceTypes);
			SetWidgetEditable(m_pnlTarTolGrayBalance, EAttributeType.ATTRIBUTE_GRAY_BALANCE, editableTargetTypes, editableActionToleranceTypes, editableControlToleranceTypes);
			SetWidgetEditable(m_pnlTarTolDeltaE, EAttributeType.ATTRIBUTE_DELTAE_LAB, editableTargetTypes, editableActionToleranceTypes, editableControlToleranceTypes);
			// L, a and b are editable only as targets, so the tolerance lists are not consulted
			// for them.
			m_pnlTarTolLAB.LEditable = editableTargetTypes.Contains(EAttributeType.ATTRIBUTE_L);
			m_pnlTarTolLAB.aEditable = editableTargetTypes.Contains(EAttributeType.ATTRIBUTE_A);
			m_pnlTarTolLAB.bEditable = editableTargetTypes.Contains(EAttributeType.ATTRIBUTE_B);
		}

		/// <summary>
		/// A density-only application hides delta E.
		/// </summary>
		public void SetDensityVisibleControls(bool bDensityOnly)
		{
			// Only the delta E row is hidden; the density and range rows stay visible.
			m_pnlTarTolDeltaE.Visible = !bDensityOnly;
		}

		/// <summary>
		/// Changes are written at once into the held target object, not into a copy.
		/// </summary>
		private void OnLABChanged(CIELABCOORD lab)
		{
			m_targetGrayBalance.GrayBalanceLTarTol.Target = lab.L;
			m_targetGrayBalance.GrayBalanceATarTol.Target = lab.a;
			m_targetGrayBalance.GrayBalanceBTarTol.Target = lab.b;
		}
	}
}
