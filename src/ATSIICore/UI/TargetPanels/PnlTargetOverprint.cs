/*
 * Edits one overprint target: it shows the two ink colors and their overprint with names, target
 * and tolerance widgets for density, hue error, trap, grayness and delta E, an editable Lab
 * target, and a density-response filter selector. SetTargetOverprint stores the target and calls
 * Reload, which copies its values into the widgets. Lab edits and filter selections flow back into
 * the stored target through the OnLABChanged and FilterChanged handlers. SetEditableTarTols
 * decides, per widget, which target and tolerance fields the user may edit, based on three lists
 * of attribute types. Reload throws until a target has been set.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ATSIICore.Targets;
using AlraLio.ColorEnumerations;
using AlraLio.ColorEnumerations.ColorStructs;
using AlraLio.UI.Scalable.Control;
using AlraLio.Localization;
using AlraLio.Utility.PropertyTool;
using AlraLio.UI;

namespace ATSIICore.UI.TargetPanels
{
    public partial class PnlTargetOverprint : ScalablePanel, IReloadable
    {

        #region Constructors
        public PnlTargetOverprint()
        {
            InitializeComponent();

            // The subscription must follow InitializeComponent, because the Lab widget exists only
            // after it; edits made before a target is set are ignored by OnLABChanged.
            m_pnlTarTolLAB.eLABChangedEvent += new PnlEditableLABWidget.LABChangedEvent(OnLABChanged);
        }
        #endregion // Constructors

        #region Getters/Setters
        public void SetFilterEditable(bool bEditable)
        {
            m_pnlFilterSelector.SetEditable(bEditable);
        }
        #endregion // Getters/Setters

        #region Methods
        public void SetTargetOverprint(TargetOverprint targetOverprint)
        {
            // The check runs before any assignment, so a null argument leaves the panel's current
            // target and subscriptions unchanged.
            if (targetOverprint == null)
                throw new ArgumentNullException("targetOverprint");

            m_targetOverprint = targetOverprint;
            // The subscription follows the assignment, so FilterChanged never runs with a null
            // target through this path; Reload then fills every widget from the new target.
            m_pnlFilterSelector.eDensityResponseSelectedEvent += new PnlFilterSelector.DensityResponseSelected(FilterChanged);

            Reload();
        }

        /// <summary>
        /// The three lists are matched with Contains, so none may be null. The Lab fields use only
        /// the target list, and delta E uses only the two tolerance lists. The remaining four
        /// widgets use all three lists.
        /// </summary>
        public void SetEditableTarTols(List<EAttributeType> editableTargetTypes,
                                       List<EAttributeType> editableActionToleranceTypes,
                                       List<EAttributeType> editableControlToleranceTypes)
        {
            SetLABEditable(editableTargetTypes);
            SetDeltaEEditable(editableActionToleranceTypes, editableControlToleranceTypes);
            SetDensityEditable(editableTargetTypes, editableActionToleranceTypes, editableControlToleranceTypes);
            SetTrappingEditable(editableTargetTypes, editableActionToleranceTypes, editableControlToleranceTypes);
            SetGraynessEditable(editableTargetTypes, editableActionToleranceTypes, editableControlToleranceTypes);
            SetHueErrorEditable(editableTargetTypes, editableActionToleranceTypes, editableControlToleranceTypes);
        }
        #endregion // Methods

        #region Handlers
        /// <summary>
        /// Writes the selection straight into the target's color, so the choice takes effect
        /// without a separate save step.
        /// </summary>
        private void FilterChanged(EDensityResponse eResponse)
        {
            m_targetOverprint.TargetColor.DensityResponse = eResponse;
        }

        /// <summary>
        /// Despite the name, this shows or hides only the delta E widget and its label; the density
        /// widget keeps its visibility.
        /// </summary>
        public void SetDensityVisibleControls(bool bVisible)
        {
            m_pnlTarTolDeltaE.Visible = bVisible;
            m_lblDeltaE.Visible = bVisible;
        }
        #endregion // Handlers

        #region IReloadable Interface
        public void Reload()
        {
            // Reload reads every field of the target, so it cannot run before SetTargetOverprint.
            if (m_targetOverprint == null)
                throw new ApplicationException("Cannot reload panel that does not have data.");

            // The first two wells show the two component inks, and the third shows the overprint
            // color of TargetColor itself.
            m_InkWell1.InkColor = m_targetOverprint.TargetColor.Color1.GetColor();
            m_lblInkName1.Text = m_targetOverprint.TargetColor.Color1.ColorName;

            m_InkWell2.InkColor = m_targetOverprint.TargetColor.Color2.GetColor();
            m_lblInkName2.Text = m_targetOverprint.TargetColor.Color2.ColorName;

            m_InkWellOverprint.InkColor = m_targetOverprint.TargetColor.GetColor();
            m_lblInkName3.Text = m_targetOverprint.TargetColor.ColorName;

            m_pnlTarTolDensity.SetTarTolData(m_targetOverprint.OverprintDensityTarTol);
            m_pnlTarTolHueError.SetTarTolData(m_targetOverprint.OverprintHueErrorTarTol);
            m_pnlTarTolTrap.SetTarTolData(m_targetOverprint.OverprintTrapTarTol);
            m_pnlTarTolGrayness.SetTarTolData(m_targetOverprint.OverprintGraynessTarTol);
            m_pnlTarTolDeltaE.SetTarTolData(m_targetOverprint.OverprintDeltaETarTol);
            // Only the Target values of the L, a and b entries reach the Lab widget; their
            // tolerances are not shown on this panel.
            CIELABCOORD labValues = new CIELABCOORD(m_targetOverprint.OverprintLTarTol.Target,
                                                    m_targetOverprint.OverprintATarTol.Target,
                                                    m_targetOverprint.OverprintBTarTol.Target);
            m_pnlTarTolLAB.SetLabValues(labValues);
            
            //Populate Filter panel checkboxes with current OverPrint Target Filter value
            m_pnlFilterSelector.eDensityResponseSelectedEvent -= new PnlFilterSelector.DensityResponseSelected(FilterChanged);
            // The handler is detached around this call, so that if setting the selection raises
            // the event, a reload does not write the response back into the target. Removal works
            // with a new delegate instance because delegates compare equal by target and method.
            m_pnlFilterSelector.SetSelectedDensityResponse( m_targetOverprint.TargetColor.DensityResponse );
            // Re-attaching restores the link, so later user choices again update the target.
            m_pnlFilterSelector.eDensityResponseSelectedEvent += new PnlFilterSelector.DensityResponseSelected(FilterChanged);
        }
        #endregion // IReloadable Interface

        #region Private Methods
        private void OnLABChanged(CIELABCOORD labValues)
        {
            // The guard covers Lab edits raised before SetTargetOverprint, when there is no target
            // to write into.
            if (m_targetOverprint != null)
            {
                m_targetOverprint.OverprintLTarTol.Target = labValues.L;
                m_targetOverprint.OverprintATarTol.Target = labValues.a;
                m_targetOverprint.OverprintBTarTol.Target = labValues.b;
            }
        }

        /// <summary>
        /// Each Lab channel is decided on its own. For example, a list holding only ATTRIBUTE_L
        /// makes L editable and leaves a and b read-only.
        /// </summary>
        private void SetLABEditable(ICollection<EAttributeType> editableTargetTypes)
        {
            bool l = editableTargetTypes.Contains(EAttributeType.ATTRIBUTE_L);
            bool a = editableTargetTypes.Contains(EAttributeType.ATTRIBUTE_A);
            bool b = editableTargetTypes.Contains(EAttributeType.ATTRIBUTE_B);

            SetLEditable(l);
            SetaEditable(a);
            SetbEditable(b);
        }

        private void SetLEditable(bool editable)
        {
            m_pnlTarTolLAB.LEditable = editable;

            // The border is painted exactly when the field is editable, so the border marks which
            // values the user can change; the a and b setters follow the same rule.
            m_pnlTarTolLAB.PaintBorderL = editable;
        }

        private void SetaEditable(bool editable)
        {
            m_pnlTarTolLAB.aEditable = editable;
            m_pnlTarTolLAB.PaintBordera = editable;
        }

        private void SetbEditable(bool editable)
        {
            m_pnlTarTolLAB.bEditable = editable;
            m_pnlTarTolLAB.PaintBorderb = editable;
        }

        /// <summary>
        /// Any one of the four delta E formulas is enough. For example, a list holding only
        /// ATTRIBUTE_DELTAE_CIE94 makes the delta E tolerance editable.
        /// </summary>
        private bool ContainsDeltaEAttributeType(ICollection<EAttributeType> editableToleranceTypes)
        {
            return editableToleranceTypes.Contains(EAttributeType.ATTRIBUTE_DELTAE_CIE2000) ||
                   editableToleranceTypes.Contains(EAttributeType.ATTRIBUTE_DELTAE_CIE94) ||
                   editableToleranceTypes.Contains(EAttributeType.ATTRIBUTE_DELTAE_CMC) ||
                   editableToleranceTypes.Contains(EAttributeType.ATTRIBUTE_DELTAE_LAB);
        }

        /// <summary>
        /// Each flag is set independently from membership of the single attribute type. For
        /// example, ATTRIBUTE_DENSITY present only in the target list makes the density target
        /// editable and both of its tolerances read-only.
        /// </summary>
        private void SetPnlTarTolDataWidgetEditable(PnlTarTolDataWidget tarTolWidget,
                                                    EAttributeType attributeType,
                                                    ICollection<EAttributeType> editableTargetTypes,
                                                    ICollection<EAttributeType> editableActionToleranceTypes,
                                                    ICollection<EAttributeType> editableControlToleranceTypes)
        {
            tarTolWidget.TargetEditable = editableTargetTypes.Contains(attributeType);
            tarTolWidget.ActionToleranceEditable = editableActionToleranceTypes.Contains(attributeType);
            tarTolWidget.ControlToleranceEditable = editableControlToleranceTypes.Contains(attributeType);
        }

        private void SetDensityEditable(ICollection<EAttributeType> editableTargetTypes,
                                        ICollection<EAttributeType> editableActionToleranceTypes,
                                        ICollection<EAttributeType> editableControlToleranceTypes)
        {
            SetPnlTarTolDataWidgetEditable(m_pnlTarTolDensity,
                                           EAttributeType.ATTRIBUTE_DENSITY,
                                           editableTargetTypes,
                                           editableActionToleranceTypes,
                                           editableControlToleranceTypes);
        }

        private void SetTrappingEditable(ICollection<EAttributeType> editableTargetTypes,
                                         ICollection<EAttributeType> editableActionToleranceTypes,
                                         ICollection<EAttributeType> editableControlToleranceTypes)
        {
            SetPnlTarTolDataWidgetEditable(m_pnlTarTolTrap,
                                           EAttributeType.ATTRIBUTE_TRAPPING,
                                           editableTargetTypes,
                                           editableActionToleranceTypes,
                                           editableControlToleranceTypes);
        }

        private void SetGraynessEditable(ICollection<EAttributeType> editableTargetTypes,
                                         ICollection<EAttributeType> editableActionToleranceTypes,
                                         ICollection<EAttributeType> editableControlToleranceTypes)
        {
            SetPnlTarTolDataWidgetEditable(m_pnlTarTolGrayness,
                                           EAttributeType.ATTRIBUTE_GRAYNESS,
                                           editableTargetTypes,
                                           editableActionToleranceTypes,
                                           editableControlToleranceTypes);
        }

        private void SetHueErrorEditable(ICollection<EAttributeType> editableTargetTypes,
                                         ICollection<EAttributeType> editableActionToleranceTypes,
                                         ICollection<EAttributeType> editableControlToleranceTypes)
        {
            SetPnlTarTolDataWidgetEditable(m_pnlTarTolHueError,
                                           EAttributeType.ATTRIBUTE_HUE_ERROR,
                                           editableTargetTypes,
                                           editableActionToleranceTypes,
                                           editableControlToleranceTypes);
        }

        /// <summary>
        /// Only the two tolerances are set here, so the delta E widget's target editability is not
        /// changed by SetEditableTarTols.
        /// </summary>
        private void SetDeltaEEditable(ICollection<EAttributeType> actionToleranceTypes,
                                       ICollection<EAttributeType> controlToleranceTypes)
        {
            m_pnlTarTolDeltaE.ActionToleranceEditable = ContainsDeltaEAttributeType(actionToleranceTypes);
            m_pnlTarTolDeltaE.ControlToleranceEditable = ContainsDeltaEAttributeType(controlToleranceTypes);
        }
        #endregion // Private Methods
    }
}
