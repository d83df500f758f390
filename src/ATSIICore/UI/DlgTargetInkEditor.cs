using System;
using System.Collections.Generic;
using System.Windows.Forms;
using AlraLio.ColorEnumerations;
using AlraLio.ColorEnumerations.ColorStructs;
using ATSIICore.Targets;
using ATSIICore.UI.TargetPanels;
using Handheld;

namespace ATSIICore.UI
{
	/// <summary>
	/// Edits the solid of an ink target: filter, density, hue error, grayness, delta E and the
	/// L*a*b* target; a handheld reading becomes the ink's colour.
	/// </summary>
	public class DlgTargetInkEditor : DlgTargetEditor, ITargetInkEditorView
	{
		private readonly Label m_lblInkName;
		private readonly PnlFilterSelector m_pnlFilterSelector;
		private readonly PnlTarTolDataWidget m_pnlTarTolDensity;
		private readonly PnlTarTolDataWidget m_pnlTarTolHueError;
		private readonly PnlTarTolDataWidget m_pnlTarTolGrayness;
		private readonly PnlTarTolDataWidget m_pnlTarTolDeltaE;
		private readonly PnlEditableLABWidget m_pnlTarTolLAB;
		private readonly Button m_btnSaveAndCreateAnother;
		private TargetInk m_targetInk;
		/// <summary>
		/// This is set only by the "+" button and never cleared, so it stays true for the rest of
		/// this dialog's life.
		/// </summary>
		private bool m_bCreateAnotherTargetNext;

		public DlgTargetInkEditor()
		{
			m_lblInkName = AddRow("Color", new Label { Name = "m_lblInkName" });
			m_pnlFilterSelector = AddRow("Filter", new PnlFilterSelector { Name = "m_pnlFilterSelector" });
			m_pnlTarTolDensity = AddRow("Density", new PnlTarTolDataWidget { Name = "m_pnlTarTolDensity" });
			m_pnlTarTolHueError = AddRow("Hue Error", new PnlTarTolDataWidget { Name = "m_pnlTarTolHueError" });
			m_pnlTarTolGrayness = AddRow("Grayness", new PnlTarTolDataWidget { Name = "m_pnlTarTolGrayness" });
			m_pnlTarTolDeltaE = AddRow("Delta E", new PnlTarTolDataWidget { Name = "m_pnlTarTolDeltaE" });
			m_pnlTarTolLAB = AddRow("L*a*b*", new PnlEditableLABWidget { Name = "m_pnlTarTolLAB" });
			// The button is hidden until SetSaveAndCreateAnotherVisible is called. Its
			// DialogResult of OK closes a modal dialog with OK.
			m_btnSaveAndCreateAnother = AddRow("Save and create another", new Button { Name = "m_btnSaveAndCreateAnother", Text = "+", Visible = false, DialogResult = DialogResult.OK });
			// Click is raised before ShowDialog returns, so callers read CreateAnotherTargetNext
			// after ShowDialog returns.
			m_btnSaveAndCreateAnother.Click += delegate { m_bCreateAnotherTargetNext = true; };
			m_pnlFilterSelector.eDensityResponseSelectedEvent += OnFilterChanged;
			m_pnlTarTolLAB.eLABChangedEvent += OnLABChanged;
		}

		public bool CreateAnotherTargetNext
		{
			get { return m_bCreateAnotherTargetNext; }
		}

		public void SetTargetInk(TargetInk targetInk)
		{
			// Every handler and Reload read or write m_targetInk, so null is refused here.
			if (targetInk == null)
			{
				throw new ArgumentNullException("targetInk");
			}
			m_targetInk = targetInk;
			Reload();
		}

		public void SetEditableTarTols(List<EAttributeType> editableTargetTypes, List<EAttributeType> editableActionToleranceTypes, List<EAttributeType> editableControlToleranceTypes)
		{
			SetWidgetEditable(m_pnlTarTolDensity, EAttributeType.ATTRIBUTE_DENSITY, editableTargetTypes, editableActionToleranceTypes, editableControlToleranceTypes);
			SetWidgetEditable(m_pnlTarTolHueError, EAttributeType.ATTRIBUTE_HUE_ERROR, editableTargetTypes, editableActionToleranceTypes, editableControlToleranceTypes);
			SetWidgetEditable(m_pnlTarTolGrayness, EAttributeType.ATTRIBUTE_GRAYNESS, editableTargetTypes, editableActionToleranceTypes, editableControlToleranceTypes);
			// Only the tolerances of delta E are set; its target is always 0.
			m_pnlTarTolDeltaE.ActionToleranceEditable = editableActionToleranceTypes.Contains(EAttributeType.ATTRIBUTE_DELTAE_LAB) || editableActionToleranceTypes.Contains(EAttributeType.ATTRIBUTE_DELTAE_CIE2000);
			m_pnlTarTolDeltaE.ControlToleranceEditable = editableControlToleranceTypes.Contains(EAttributeType.ATTRIBUTE_DELTAE_LAB) || editableControlToleranceTypes.Contains(EAttributeType.ATTRIBUTE_DELTAE_CIE2000);
			m_pnlTarTolLAB.LEditable = editableTargetTypes.Contains(EAttributeType.ATTRIBUTE_L);
			m_pnlTarTolLAB.aEditable = editableTargetTypes.Contains(EAttributeType.ATTRIBUTE_A);
			m_pnlTarTolLAB.bEditable = editableTargetTypes.Contains(EAttributeType.ATTRIBUTE_B);
		}

		public void SetFilterEditable(bool bEditable)
		{
			m_pnlFilterSelector.SetEditable(bEditable);
		}

		/// <summary>
		/// A density-only application hides delta E.
		/// </summary>
		public void SetDensityVisibleControls(bool bDensityOnly)
		{
			m_pnlTarTolDeltaE.Visible = !bDensityOnly;
		}

		public void SetSaveAndCreateAnotherVisible(bool bVisible)
		{
			m_btnSaveAndCreateAnother.Visible = bVisible;
		}

		/// <summary>
		/// The reading becomes the ink's colour and its L*a*b* the L, a and b targets.
		/// </summary>
		public void UpdateTargetFromHandheldData(HandheldData data)
		{
			// SetTargetInk must be called first. The current colour data is passed along with the
			// reading and then replaced by the result.
			m_targetInk.TargetColor.ColorData = CreateColorData(data, m_targetInk.TargetColor.ColorData);
			// The L*a*b* is read back from the new colour data rather than from the reading, so
			// the L, a and b targets match what is stored.
			CIELABCOORD lab = m_targetInk.TargetColor.ColorData.GetLab();
			OnLABChanged(lab);
			// Reload comes last so that every widget, the L*a*b* row included, shows the new
			// targets.
			Reload();
		}

		private void Reload()
		{
			m_lblInkName.Text = m_targetInk.TargetColor.ColorName;
			m_pnlTarTolDensity.SetTarTolData(m_targetInk.SolidDensityTarTol);
			m_pnlTarTolHueError.SetTarTolData(m_targetInk.SolidHueErrorTarTol);
			m_pnlTarTolGrayness.SetTarTolData(m_targetInk.SolidGraynessTarTol);
			m_pnlTarTolDeltaE.SetTarTolData(m_targetInk.SolidDeltaETarTol);
			m_pnlTarTolLAB.SetLabValues(new CIELABCOORD(m_targetInk.SolidLTarTol.Target, m_targetInk.SolidATarTol.Target, m_targetInk.SolidBTarTol.Target));
			// The handler is detached while the stored response is shown, so loading it is not
			// written back as a user choice.
			m_pnlFilterSelector.eDensityResponseSelectedEvent -= OnFilterChanged;
			m_pnlFilterSelector.SetSelectedDensityResponse(m_targetInk.TargetColor.DensityResponse);
			m_pnlFilterSelector.eDensityResponseSelectedEvent += OnFilterChanged;
		}

		private void OnFilterChanged(EDensityResponse eResponse)
		{
			m_targetInk.TargetColor.DensityResponse = eResponse;
		}

		private void OnLABChanged(CIELABCOORD lab)
		{
			m_targetInk.SolidLTarTol.Target = lab.L;
			m_targetInk.SolidATarTol.Target = lab.a;
			m_targetInk.SolidBTarTol.Target = lab.b;
		}
	}
}
