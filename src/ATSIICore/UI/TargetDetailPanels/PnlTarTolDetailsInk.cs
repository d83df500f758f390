/*
 * Shows an ink target's solid and tint values in a target-and-tolerance detail panel. Initialize
 * stores the target and a print-contrast validity check, and it must run before Reload. Reload
 * fills the solid column for density, hue error, grayness (rows 0, 3, 4) and L*a*b* with delta E
 * (row 5). It then fills up to three tint columns for density, dot gain and print contrast (rows
 * 0–2). Whether each value can be edited depends on the attribute type and the color's standard
 * type, through IsTargetEditable.
 */
using System;
using AlraLio.ColorEnumerations;
using ATSIICore.Targets;

namespace ATSIICore.UI.TargetDetailPanels
{
    #region PnlTarTolDetailsInk

	public class PnlTarTolDetailsInk : PnlTarTolDetails, IReloadable
	{
		private TargetInk m_target;
		/// <summary>
		/// Decides, for each tint percentage, whether print contrast is shown for that tint.
		/// </summary>
		private IValidPrintContrast m_validPrintContrast;

		#region Initialization

		public virtual void Initialize(TargetInk target, IValidPrintContrast validPrintContrast)
		{
			if (target == null)			{ throw new ArgumentNullException("target");}
			if (validPrintContrast == null) { throw new ArgumentNullException("validPrintContrast"); }
			// Reload has only three tint columns (2–4) and reads just the last three entries, so
			// longer arrays are rejected here rather than having tints silently dropped from view.
			if (target.TintPercentages.Length > 3) { throw new ArgumentException("Invalid TargetInk for this panel. Target Ink must have no more than 3 tint percentages."); }

            m_target = target;
			m_validPrintContrast = validPrintContrast;
		}

		#endregion
	
		#region Public Methods

		/// <summary>
		/// Each tint value is looked up by its percentage through the target's GetTint… methods,
		/// and the tolerance cells take the action and control tolerances from that same lookup.
		/// </summary>
		public void Reload()
		{
			//Headers
			m_pnlTargetHeader.Target1 = ResourceBundleATSIICore.GetResourceBundle().GetString("Solid");
			// Column 1 of both headers is always the solid column.
			m_pnlTolerancesHeader.Tol1 = ResourceBundleATSIICore.GetResourceBundle().GetString("Solid");
		
			//Solid Data
            SetTarTolData(ResourceBundleATSIICore.GetResourceBundle().GetString("Density"), m_target.SolidDensityTarTol, 0, IsTargetEditable(EAttributeType.ATTRIBUTE_DENSITY, m_target.TargetColor.StandardType));
			// Rows 1 and 2 get no solid value; they hold dot gain and print contrast, which are
			// filled only per tint below.
			SetTarTolData(ResourceBundleATSIICore.GetResourceBundle().GetString("Hue Error"), m_target.SolidHueErrorTarTol, 3, IsTargetEditable(EAttributeType.ATTRIBUTE_HUE_ERROR, m_target.TargetColor.StandardType));
			SetTarTolData(ResourceBundleATSIICore.GetResourceBundle().GetString("Grayness"), m_target.SolidGraynessTarTol, 4, IsTargetEditable(EAttributeType.ATTRIBUTE_GRAYNESS, m_target.TargetColor.StandardType));
			// L*a*b* comes from the target color's own color data, while delta E on the same row
			// comes from its target/tolerance.
			SetLAB(m_target.TargetColor.ColorData, 5);
			SetDeltaE(m_target.SolidDeltaETarTol, 5);
		
			//Rest of Data
			int[] TintPercentages = m_target.TintPercentages;
			// Row names for dot gain and print contrast are set only when at least one tint
			// exists.
			if (TintPercentages.Length != 0)
			{
				((PnlTargetDetailsAttributeData)PnlTargets[1]).AttributeName = ResourceBundleATSIICore.GetResourceBundle().GetString("Dot Gain");
				((PnlToleranceDetailsAttributeData)PnlTolerances[1]).AttributeName = ResourceBundleATSIICore.GetResourceBundle().GetString("Dot Gain");
				((PnlTargetDetailsAttributeData)PnlTargets[2]).AttributeName = ResourceBundleATSIICore.GetResourceBundle().GetString("Print Contrast");
				((PnlToleranceDetailsAttributeData)PnlTolerances[2]).AttributeName = ResourceBundleATSIICore.GetResourceBundle().GetString("Print Contrast");
		
				// Tint columns are filled from the end of the array: for {25, 50, 75}, column 2
				// shows 75%, column 3 shows 50% and column 4 shows 25%.
				int currentTint = TintPercentages[TintPercentages.Length-1];
				// Headers show the percentage with a % sign, so 75 becomes "75%".
				m_pnlTargetHeader.Target2 = currentTint + "%";
				m_pnlTolerancesHeader.Tol2 = currentTint + "%";
				((PnlTargetDetailsAttributeData)PnlTargets[0]).SetModifiableTarget2(m_target.GetTintDensityTarTol(currentTint), IsTargetEditable(EAttributeType.ATTRIBUTE_DENSITY, m_target.TargetColor.StandardType));
				((PnlToleranceDetailsAttributeData)PnlTolerances[0]).SetTol2(m_target.GetTintDensityTarTol(currentTint).ActionTolerance, m_target.GetTintDensityTarTol(currentTint).ControlTolerance);
				((PnlTargetDetailsAttributeData)PnlTargets[1]).SetModifiableTarget2(m_target.GetTintDotGainTarTol(currentTint), IsTargetEditable(EAttributeType.ATTRIBUTE_DOT_GAIN, m_target.TargetColor.StandardType));
				((PnlToleranceDetailsAttributeData)PnlTolerances[1]).SetTol2(m_target.GetTintDotGainTarTol(currentTint).ActionTolerance, m_target.GetTintDotGainTarTol(currentTint).ControlTolerance);
				// Print contrast is shown only for tints the validity check accepts; otherwise
				// this column's print-contrast target and tolerance cells are blanked.
				if (m_validPrintContrast.IsValidPrintContrast(currentTint))
				{
					((PnlTargetDetailsAttributeData)PnlTargets[2]).SetModifiableTarget2(m_target.GetTintPrintContrastTarTol(currentTint), IsTargetEditable(EAttributeType.ATTRIBUTE_PRINT_CONTRAST, m_target.TargetColor.StandardType));
					((PnlToleranceDetailsAttributeData)PnlTolerances[2]).SetTol2(m_target.GetTintPrintContrastTarTol(currentTint).ActionTolerance, m_target.GetTintPrintContrastTarTol(currentTint).ControlTolerance);
				}
				else
				{
					((PnlTargetDetailsAttributeData)PnlTargets[2]).Target2 = "";
					((PnlToleranceDetailsAttributeData)PnlTolerances[2]).Tol2 = "";
				}
			} 
			else
			{
				// With no tints, the column 2 headers and rows 0–2 in that column are emptied, so
				// nothing from an earlier load remains.
				m_pnlTargetHeader.Target2 = "";
				m_pnlTolerancesHeader.Tol2 = "";
				((PnlTargetDetailsAttributeData)PnlTargets[0]).Target2 = "";
				((PnlToleranceDetailsAttributeData)PnlTolerances[0]).Tol2 = "";
				((PnlTargetDetailsAttributeData)PnlTargets[1]).Target2 = "";
				((PnlToleranceDetailsAttributeData)PnlTolerances[1]).Tol2 = "";
				((PnlTargetDetailsAttributeData)PnlTargets[2]).Target2 = "";
				((PnlToleranceDetailsAttributeData)PnlTolerances[2]).Tol2 = "";
			}

			// Column 3 needs a second tint: for {40, 80} it shows 40%, while column 4 falls to its
			// else branch and is emptied.
			if (TintPercentages.Length > 1)
			{
				int currentTint = TintPercentages[TintPercentages.Length-2];
				m_pnlTargetHeader.Target3 = currentTint + "%";
				m_pnlTolerancesHeader.Tol3 = currentTint + "%";
				((PnlTargetDetailsAttributeData)PnlTargets[0]).SetModifiableTarget3(m_target.GetTintDensityTarTol(currentTint), IsTargetEditable(EAttributeType.ATTRIBUTE_DENSITY, m_target.TargetColor.StandardType));
				((PnlToleranceDetailsAttributeData)PnlTolerances[0]).SetTol3(m_target.GetTintDensityTarTol(currentTint).ActionTolerance, m_target.GetTintDensityTarTol(currentTint).ControlTolerance);
				((PnlTargetDetailsAttributeData)PnlTargets[1]).SetModifiableTarget3(m_target.GetTintDotGainTarTol(currentTint), IsTargetEditable(EAttributeType.ATTRIBUTE_DOT_GAIN, m_target.TargetColor.StandardType));
				((PnlToleranceDetailsAttributeData)PnlTolerances[1]).SetTol3(m_target.GetTintDotGainTarTol(currentTint).ActionTolerance, m_target.GetTintDotGainTarTol(currentTint).ControlTolerance);
				
				// Same print-contrast check as in column 2, applied to the second-from-last tint.
				if (m_validPrintContrast.IsValidPrintContrast(currentTint))
				{
					((PnlTargetDetailsAttributeData)PnlTargets[2]).SetModifiableTarget3(m_target.GetTintPrintContrastTarTol(currentTint), IsTargetEditable(EAttributeType.ATTRIBUTE_PRINT_CONTRAST, m_target.TargetColor.StandardType));
					((PnlToleranceDetailsAttributeData)PnlTolerances[2]).SetTol3(m_target.GetTintPrintContrastTarTol(currentTint).ActionTolerance, m_target.GetTintPrintContrastTarTol(currentTint).ControlTolerance);
				}
				else
				{
					((PnlTargetDetailsAttributeData)PnlTargets[2]).Target3 = "";
					((PnlToleranceDetailsAttributeData)PnlTolerances[2]).Tol3 = "";
				}
			} 
			else
			{
				// Fewer than two tints leave column 3 blank in both headers and in rows 0–2.
				m_pnlTargetHeader.Target3 = "";
				m_pnlTolerancesHeader.Tol3 = "";
				((PnlTargetDetailsAttributeData)PnlTargets[0]).Target3 = "";
				((PnlToleranceDetailsAttributeData)PnlTolerances[0]).Tol3 = "";
				((PnlTargetDetailsAttributeData)PnlTargets[1]).Target3 = "";
				((PnlToleranceDetailsAttributeData)PnlTolerances[1]).Tol3 = "";
				((PnlTargetDetailsAttributeData)PnlTargets[2]).Target3 = "";
				((PnlToleranceDetailsAttributeData)PnlTolerances[2]).Tol3 = "";
			}
			
			// Column 4 is filled only when the array holds three tints, the most Initialize
			// allows.
			if (TintPercentages.Length > 2)
			{
				int currentTint = TintPercentages[TintPercentages.Length-3];
				m_pnlTargetHeader.Target4 = currentTint + "%";
				m_pnlTolerancesHeader.Tol4 = currentTint + "%";
				((PnlTargetDetailsAttributeData)PnlTargets[0]).SetModifiableTarget4(m_target.GetTintDensityTarTol(currentTint), IsTargetEditable(EAttributeType.ATTRIBUTE_DENSITY, m_target.TargetColor.StandardType));
				((PnlToleranceDetailsAttributeData)PnlTolerances[0]).SetTol4(m_target.GetTintDensityTarTol(currentTint).ActionTolerance, m_target.GetTintDensityTarTol(currentTint).ControlTolerance);
				((PnlTargetDetailsAttributeData)PnlTargets[1]).SetModifiableTarget4(m_target.GetTintDotGainTarTol(currentTint), IsTargetEditable(EAttributeType.ATTRIBUTE_DOT_GAIN, m_target.TargetColor.StandardType));
				((PnlToleranceDetailsAttributeData)PnlTolerances[1]).SetTol4(m_target.GetTintDotGainTarTol(currentTint).ActionTolerance, m_target.GetTintDotGainTarTol(currentTint).ControlTolerance);
				
				// Same print-contrast check, applied to the third-from-last tint.
				if (m_validPrintContrast.IsValidPrintContrast(currentTint))
				{
					((PnlTargetDetailsAttributeData)PnlTargets[2]).SetModifiableTarget4(m_target.GetTintPrintContrastTarTol(currentTint), IsTargetEditable(EAttributeType.ATTRIBUTE_PRINT_CONTRAST, m_target.TargetColor.StandardType));
					((PnlToleranceDetailsAttributeData)PnlTolerances[2]).SetTol4(m_target.GetTintPrintContrastTarTol(currentTint).ActionTolerance, m_target.GetTintPrintContrastTarTol(currentTint).ControlTolerance);
				}
				else
				{
					((PnlTargetDetailsAttributeData)PnlTargets[2]).Target4 = "";
					((PnlToleranceDetailsAttributeData)PnlTolerances[2]).Tol4 = "";
				}
			} 
			else
			{
				// Fewer than three tints leave column 4 blank.
				m_pnlTargetHeader.Target4 = "";
				m_pnlTolerancesHeader.Tol4 = "";
				((PnlTargetDetailsAttributeData)PnlTargets[0]).Target4 = "";
				((PnlToleranceDetailsAttributeData)PnlTolerances[0]).Tol4 = "";
				((PnlTargetDetailsAttributeData)PnlTargets[1]).Target4 = "";
				((PnlToleranceDetailsAttributeData)PnlTolerances[1]).Tol4 = "";
				((PnlTargetDetailsAttributeData)PnlTargets[2]).Target4 = "";
				((PnlToleranceDetailsAttributeData)PnlTolerances[2]).Tol4 = "";
			}
		}

		#endregion
	}

    #endregion
}
