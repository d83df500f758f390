/*
 * Shows the tolerances of a three-color overprint target: Initialize stores the target, and Reload
 * copies its density, hue error and grayness tolerances, L, a and b targets, and delta E into the
 * base panel at fixed indexes. Initialize must run before Reload, which reads the stored target.
 */
using ATSIICore.Targets;
namespace ATSIICore.UI.TargetDetailPanels {
    /// <summary>
    /// User control for displaying 3 color overprint tartols.
    /// </summary>
    public class PnlTarTolDetails3ColorOverprint : PnlTarTolDetails, IReloadable {
        #region Private Member Variables

        /// <summary>
        /// Reference to target object.
        /// </summary>
        Target3ColorOverprint m_target = null;

        #endregion // Private Member Variables

        /// <summary>
        /// Constructor.
        /// </summary>
        public PnlTarTolDetails3ColorOverprint() {
        }

        /// <summary>
        /// Initializes the panel.
        /// </summary>
        /// <param name="target"><see cref="Target3ColorOverprint"/>.</param>
        public virtual void Initialize(Target3ColorOverprint target) {
            // A null target is rejected here because Reload dereferences the stored target without
            // checking it.
            if (target == null) {
                throw new System.ArgumentNullException("target");
            }
            m_target = target;
        }

        /// <summary>
        /// Reloads data.
        /// </summary>
        public void Reload() {
            this.SetTarTolData(ResourceBundleATSIICore.GetResourceBundle().GetString("Density"), m_target.ThreeColorOverprintDensityTarTol, 0);
            this.SetTarTolData(ResourceBundleATSIICore.GetResourceBundle().GetString("Hue Error"), m_target.ThreeColorOverprintHueErrorTarTol, 1);
            this.SetTarTolData(ResourceBundleATSIICore.GetResourceBundle().GetString("Grayness"), m_target.ThreeColorOverprintGraynessTarTol, 3);
            // Only the Target values of the L, a and b tolerances are passed, and they share index
            // 4 with the delta E call.
            this.SetLABTarget(m_target.ThreeColorOverprintLTarTol.Target, m_target.ThreeColorOverprintATarTol.Target, m_target.ThreeColorOverprintBTarTol.Target, 4);
            this.SetDeltaE(m_target.ThreeColorOverprintDeltaETarTol, 4);
        }
    }
}
