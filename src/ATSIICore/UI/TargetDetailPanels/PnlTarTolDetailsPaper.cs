/*
 * Shows a paper target in a target-and-tolerance detail panel. Initialize stores the target, and
 * Reload then writes density to row 0, brightness to row 1, and L*a*b* with delta E to row 2.
 */
using System;
using AlraLio.ColorEnumerations;
using ATSIICore.Targets;

namespace ATSIICore.UI.TargetDetailPanels
{
    #region PnlTarTolDetailsPaper

	public class PnlTarTolDetailsPaper : PnlTarTolDetails, IReloadable
	{
		private TargetPaper	m_target;

		#region Initialization

		public virtual void Initialize(TargetPaper target)
		{
			if(target ==null)
			{ 
				throw new ArgumentNullException("target");
			}
			
			m_target = target;
		}
		#endregion
	
		#region Public Methods

		public void Reload()
		{
			SetTarTolData(ResourceBundleATSIICore.GetResourceBundle().GetString("Density"), m_target.PaperDensityTarTol, 0, IsTargetEditable(EAttributeType.ATTRIBUTE_DENSITY, m_target.TargetColor.StandardType));
		    // In a density-only application the brightness row is not written, so row 1 keeps
		    // whatever it held before.
		    if (!DensityOnlyApplication)
		    {
		        SetTarTolData(ResourceBundleATSIICore.GetResourceBundle().GetString("Brightness"), m_target.PaperBrightnessTarTol, 1, IsTargetEditable(EAttributeType.ATTRIBUTE_BRIGHTNESS, m_target.TargetColor.StandardType));
		    }
		    SetLAB(m_target.TargetColor.ColorData, 2);
			SetDeltaE(m_target.PaperDeltaETarTol, 2);
		}

		#endregion
	}

    #endregion
}
