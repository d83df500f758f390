/*
 * Shows an overprint target in a target-and-tolerance detail panel. Initialize stores the target,
 * and Reload then writes density, hue error, trap and grayness to rows 0–3 and L*a*b* targets with
 * delta E to row 4.
 */
using System;
using ATSIICore.Targets;

namespace ATSIICore.UI.TargetDetailPanels
{
    #region PnlTarTolDetailsOverprint

	public class PnlTarTolDetailsOverprint : PnlTarTolDetails, IReloadable
	{
		private TargetOverprint m_target;

		#region Initialization

        public PnlTarTolDetailsOverprint() :
            base()
        {
        }

		public virtual void Initialize(TargetOverprint target)
		{
			if(target == null)
			{ 
				throw new ArgumentNullException("target");
			}
		
			m_target = target;
		}

		#endregion
	
		#region Public Methods

		public void Reload()
		{
			// These rows use the SetTarTolData overload without an editability flag, unlike the
			// other target panels.
			SetTarTolData(ResourceBundleATSIICore.GetResourceBundle().GetString("Density"), m_target.OverprintDensityTarTol, 0);
			SetTarTolData(ResourceBundleATSIICore.GetResourceBundle().GetString("Hue Error"), m_target.OverprintHueErrorTarTol, 1);
			SetTarTolData(ResourceBundleATSIICore.GetResourceBundle().GetString("Trap"), m_target.OverprintTrapTarTol, 2);
			SetTarTolData(ResourceBundleATSIICore.GetResourceBundle().GetString("Grayness"), m_target.OverprintGraynessTarTol, 3);
			SetLABTarget(m_target.OverprintLTarTol.Target, m_target.OverprintATarTol.Target, m_target.OverprintBTarTol.Target, 4);
			SetDeltaE(m_target.OverprintDeltaETarTol, 4);
		}

		#endregion
	}

    #endregion
}
