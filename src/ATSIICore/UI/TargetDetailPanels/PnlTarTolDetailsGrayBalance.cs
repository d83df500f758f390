/*
 * Fills a target-and-tolerance detail panel from a gray-balance target. Initialize stores the
 * target, and Reload then reads it. Reload writes three density rows (0–2) and a range row (3)
 * that carries only a control tolerance. It writes L*a*b* targets with delta E on row 4. For G7
 * gray balance it adds a neutral density row 6 and a DEab tolerance on row 5; for any other target
 * it clears row 6.
 */
using System;
using ATSIICore.Standards.G7;
using ATSIICore.Targets;

namespace ATSIICore.UI.TargetDetailPanels
{
    #region PnlTarTolDetailsGrayBalance

	public class PnlTarTolDetailsGrayBalance : PnlTarTolDetails, IReloadable
	{
		private TargetGrayBalance m_target;

		#region Initialization

		public virtual void Initialize(TargetGrayBalance target)
		{
			if( target == null )
			{ 
				throw new ArgumentNullException("target");
			}
			
			m_target = target;
		}
		
		#endregion

		#region Public Methods

		public void Reload()
		{
			// Density targets become modifiable only when the target's color is not a standard
			// one, and this one flag applies to all three density rows.
			bool enableModifCol = !m_target.TargetColor.IsStandard;

			string dens = ResourceBundleATSIICore.GetResourceBundle().GetString("Density");
			SetTarTolData(dens + " 1", m_target.GrayBalanceDensity1TarTol, 0, enableModifCol);
			SetTarTolData(dens + " 2", m_target.GrayBalanceDensity2TarTol, 1, enableModifCol);
			SetTarTolData(dens + " 3", m_target.GrayBalanceDensity3TarTol, 2, enableModifCol);

			string range = ResourceBundleATSIICore.GetResourceBundle().GetString("Range");
			((PnlTargetDetailsAttributeData)PnlTargets[3]).AttributeName = range;
			((PnlToleranceDetailsAttributeData)PnlTolerances[3]).AttributeName = range;
            ((PnlToleranceDetailsAttributeData)PnlTolerances[3]).Tol1 = m_target.GrayBalanceGrayBalanceTarTol.ControlTolerance.ToString("N");

			SetLABTarget(m_target.GrayBalanceLTarTol.Target, m_target.GrayBalanceATarTol.Target, m_target.GrayBalanceBTarTol.Target, 4);
			SetDeltaE(m_target.GrayBalanceDeltaETarTol, 4);
		    // Non-G7 targets get row 6 emptied, so a neutral density written by an earlier load
		    // does not stay visible.
		    if (G7Utility.IsG7GrayBalance(m_target.TargetColor))
		    {
                SetTarTolData(ResourceBundleATSIICore.GetResourceBundle().GetString("Neutral Density"), m_target.GrayBalanceNeutralDensityTarTol, 6, false);
                ((PnlToleranceDetailsAttributeData)PnlTolerances[5]).AttributeName = ResourceBundleATSIICore.GetResourceBundle().GetString("DEab");
                ((PnlToleranceDetailsAttributeData)PnlTolerances[5]).SetTol1(m_target.GrayBalanceDeltaEabTarTol.ActionTolerance, m_target.GrayBalanceDeltaEabTarTol.ControlTolerance);
		    }
		    else
		    {
		        ClearTarTolData(6);
		    }
		}

		#endregion
	}

    #endregion
}
