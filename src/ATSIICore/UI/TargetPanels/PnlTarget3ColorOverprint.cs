/*
 * Shows and edits one three-color overprint target. The target has three component inks and an
 * overprint color, each shown as a name and a swatch. It also has target-tolerance widgets for
 * density, hue error, grayness and delta E, an editable L*a*b* widget and a density-response
 * filter selector. A caller must hand the panel a target through SetTarget3ColorOverprint, which
 * calls Reload to fill every control from it. User edits flow back into that same object through
 * two handlers: the LAB widget writes the L, a and b targets, and the filter selector writes the
 * target color's DensityResponse. SetEditableTarTols decides, from three attribute-type lists,
 * which fields the user may change.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using AlraLio.ColorEnumerations;
using AlraLio.ColorEnumerations.ColorStructs;
using AlraLio.UI;
using AlraLio.UI.Scalable.Control;
using ATSIICore.Targets;
using ATSIICore.UI.Utilities;

namespace ATSIICore.UI.TargetPanels
{
    public class PnlTarget3ColorOverprint : ScalablePanel, IReloadable
    {
        #region Member Variables

        private ScalableLabel m_lblDeltaE;
        
        private PnlFilterSelector m_pnlFilterSelector;
        private BtnInkWell m_InkWell1;

        private PnlTarTolDataWidget m_pnlTarTolDensity;
        private PnlEditableLABWidget m_pnlTarTolLAB;
        private PnlTarTolDataWidget m_pnlTarTolHueError;

        private ScalableLabel m_lblHueError;
        private ScalableLabel m_lblDensity;
        private ScalableLabel m_lblColor;
        private ScalableLabel m_lblInkName1;
        private ScalableLabel m_lblGrayness;
        private PnlTarTolDataWidget m_pnlTarTolGrayness;
        
        private PnlTarTolDataWidget m_pnlTarTolDeltaE;

        private ScalableLabel m_lblInkName2;
        private BtnInkWell m_InkWell2;

        private BtnInkWell m_InkWell3;
        private ScalableLabel m_lblInkName4;
        private BtnInkWell m_InkWell4;
        private ScalableLabel m_lbl3ColorOverprint;
        
        private ScalableLabel m_lblInkName3;

        /// <summary>
        /// Null until SetTarget3ColorOverprint runs; while null, Reload throws and OnLABChanged
        /// ignores edits.
        /// </summary>
        private ATSIICore.Targets.Target3ColorOverprint m_target3ColorOverprint;
        private ScalableLabel m_lblTolerances;
        private ScalableLabel m_lblTargets;

        #endregion

        #region Constructors

        public PnlTarget3ColorOverprint()
        {
            InitializeComponent();
      
            // Hooked in the constructor, before any target exists, which is why OnLABChanged
            // checks the target for null.
            m_pnlTarTolLAB.eLABChangedEvent += OnLABChanged;
        }

        #endregion

        #region Public Methods

        public void SetFilterEditable(bool bEditable)
        {
            m_pnlFilterSelector.SetEditable(bEditable);
        }

        /// <summary>
        /// An attribute is editable in a role only if that role's list contains it. L, a and b are
        /// checked only against the target list, and delta E only against the two tolerance lists.
        /// </summary>
        public void SetEditableTarTols(List<EAttributeType> editableTargetTypes,
            List<EAttributeType> editableActionToleranceTypes,
            List<EAttributeType> editableControlToleranceTypes)
        {
            SetLABEditable(editableTargetTypes);
            SetDeltaEEditable(editableActionToleranceTypes,editableControlToleranceTypes);
            SetDensityEditable(editableTargetTypes,editableActionToleranceTypes,editableControlToleranceTypes);
            SetGraynessEditable(editableTargetTypes, editableActionToleranceTypes, editableControlToleranceTypes);
            SetHueErrorEditable(editableTargetTypes, editableActionToleranceTypes, editableControlToleranceTypes);
        }

        /// <summary>
        /// Preconditions: None
        /// Postconditions: m_target3ColorOverprint will be set to target3ColorOverprint
        /// </summary>
        public void SetTarget3ColorOverprint(Target3ColorOverprint target3ColorOverprint)
        {
            if (target3ColorOverprint == null)
            {
                throw new ArgumentNullException("target3ColorOverprint");
            }

            m_target3ColorOverprint = target3ColorOverprint;
      
            // FilterChanged is attached only after a target is stored, so it never runs against a
            // null target; Reload, called next, detaches it only while it sets the selector.
            m_pnlFilterSelector.eDensityResponseSelectedEvent += FilterChanged;
            Reload();
        }

        public void SetDensityVisibleControls(bool bVisible)
        {
            // Toggles only the delta E widget and its label; the density widget is left as it is.
            m_pnlTarTolDeltaE.Visible = bVisible;
            m_lblDeltaE.Visible = bVisible;
        }

        /// <summary>
        /// Preconditions: m_target must not be null
        /// Postconditions: Controls within panel will be updated with data from the data
        /// </summary>
        public void Reload()
        {

            if (m_target3ColorOverprint == null)
            {
                throw new ApplicationException("Cannot reload panel that does not have data.");
            }

            // Ink wells 1 to 3 show the component colors; well 4 and its label show the overprint
            // color itself.
            m_InkWell1.InkColor = m_target3ColorOverprint.TargetColor.Color1.GetColor();
            m_lblInkName1.Text = m_target3ColorOverprint.TargetColor.Color1.ColorName;

            m_InkWell2.InkColor = m_target3ColorOverprint.TargetColor.Color2.GetColor();
            m_lblInkName2.Text = m_target3ColorOverprint.TargetColor.Color2.ColorName;

            m_InkWell3.InkColor = m_target3ColorOverprint.TargetColor.Color3.GetColor();
            m_lblInkName3.Text = m_target3ColorOverprint.TargetColor.Color3.ColorName;

            m_InkWell4.InkColor = m_target3ColorOverprint.TargetColor.GetColor();
            m_lblInkName4.Text = m_target3ColorOverprint.TargetColor.ColorName;

            // Each widget gets the matching tar-tol from the target, so widget edits act on that
            // data.
            m_pnlTarTolDensity.SetTarTolData(m_target3ColorOverprint.ThreeColorOverprintDensityTarTol);

            m_pnlTarTolHueError.SetTarTolData(m_target3ColorOverprint.ThreeColorOverprintHueErrorTarTol);

            m_pnlTarTolGrayness.SetTarTolData(m_target3ColorOverprint.ThreeColorOverprintGraynessTarTol);

            m_pnlTarTolDeltaE.SetTarTolData(m_target3ColorOverprint.ThreeColorOverprintDeltaETarTol);

            // The LAB widget takes only the Target value of each L, a and b tar-tol; their
            // tolerances are not shown here.
            CIELABCOORD labValues = new CIELABCOORD(m_target3ColorOverprint.ThreeColorOverprintLTarTol.Target, 
                m_target3ColorOverprint.ThreeColorOverprintATarTol.Target, m_target3ColorOverprint.ThreeColorOverprintBTarTol.Target);
            m_pnlTarTolLAB.SetLabValues(labValues);

            // Detached so that setting the selector from the target cannot raise FilterChanged and
            // write the same value back; reattached right after.
            m_pnlFilterSelector.eDensityResponseSelectedEvent -= FilterChanged;
            m_pnlFilterSelector.SetSelectedDensityResponse(m_target3ColorOverprint.TargetColor.DensityResponse);
            m_pnlFilterSelector.eDensityResponseSelectedEvent += FilterChanged;
        }
        #endregion

        #region EventHandlers

        /// <summary>
        /// No null check is needed, since this handler is attached only in SetTarget3ColorOverprint
        /// after the target is stored.
        /// </summary>
        private void FilterChanged(EDensityResponse eResponse)
        {
            m_target3ColorOverprint.TargetColor.DensityResponse = eResponse;
        }

        /// <summary>
        /// Copies all three components on every change, so the L, a and b targets always match the
        /// widget's last reported values.
        /// </summary>
        private void OnLABChanged(CIELABCOORD labValues)
        {
            if (m_target3ColorOverprint != null)
            {
                m_target3ColorOverprint.ThreeColorOverprintLTarTol.Target = labValues.L;
                m_target3ColorOverprint.ThreeColorOverprintATarTol.Target = labValues.a;
                m_target3ColorOverprint.ThreeColorOverprintBTarTol.Target = labValues.b;
            }
        }

         #endregion

        #region Private Methods

        /// <summary>
        /// Delta E counts as editable if any one of the four delta E formulas is listed. For
        /// example, a list holding only ATTRIBUTE_DELTAE_CMC returns true, and an empty list
        /// returns false.
        /// </summary>
        private bool ContainsDeltaEAttributeType(ICollection<EAttributeType> editableToleranceTypes)
        {
            return editableToleranceTypes.Contains(EAttributeType.ATTRIBUTE_DELTAE_CIE2000)
                || editableToleranceTypes.Contains(EAttributeType.ATTRIBUTE_DELTAE_CIE94)
                || editableToleranceTypes.Contains(EAttributeType.ATTRIBUTE_DELTAE_CMC)
                || editableToleranceTypes.Contains(EAttributeType.ATTRIBUTE_DELTAE_LAB);
        }

        /// <summary>
        /// Each role is decided on its own. For example, ATTRIBUTE_DENSITY in the target list only
        /// leaves the target editable and both tolerances locked.
        /// </summary>
        private void SetPnlTarTolDataWidgetEditable(PnlTarTolDataWidget tarTolWidget, EAttributeType attributeType,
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
            SetPnlTarTolDataWidgetEditable(m_pnlTarTolDensity, EAttributeType.ATTRIBUTE_DENSITY, editableTargetTypes,
                editableActionToleranceTypes, editableControlToleranceTypes);
        }

        private void SetGraynessEditable(ICollection<EAttributeType> editableTargetTypes,
            ICollection<EAttributeType> editableActionToleranceTypes,
            ICollection<EAttributeType> editableControlToleranceTypes)
        {
            SetPnlTarTolDataWidgetEditable(m_pnlTarTolGrayness, EAttributeType.ATTRIBUTE_GRAYNESS, editableTargetTypes,
                editableActionToleranceTypes, editableControlToleranceTypes);
        }

        private void SetHueErrorEditable(ICollection<EAttributeType> editableTargetTypes,
            ICollection<EAttributeType> editableActionToleranceTypes,
            ICollection<EAttributeType> editableControlToleranceTypes)
        {
            SetPnlTarTolDataWidgetEditable(m_pnlTarTolHueError, EAttributeType.ATTRIBUTE_HUE_ERROR, editableTargetTypes,
                editableActionToleranceTypes, editableControlToleranceTypes);
        }

        /// <summary>
        /// TargetEditable of the delta E widget is never set here, so it keeps whatever value the
        /// widget starts with.
        /// </summary>
        private void SetDeltaEEditable(ICollection<EAttributeType> actionToleranceTypes,
            ICollection<EAttributeType> controlToleranceTypes)
        {
            m_pnlTarTolDeltaE.ActionToleranceEditable = ContainsDeltaEAttributeType(actionToleranceTypes);
            m_pnlTarTolDeltaE.ControlToleranceEditable = ContainsDeltaEAttributeType(controlToleranceTypes);
        }

        /// <summary>
        /// Each of L, a and b is switched on or off separately, so the user can edit one component
        /// while the others stay locked.
        /// </summary>
        private void SetLABEditable(ICollection<EAttributeType> editableTargetTypes)
        {
            SetLEditable(editableTargetTypes.Contains(EAttributeType.ATTRIBUTE_L));
            SetaEditable(editableTargetTypes.Contains(EAttributeType.ATTRIBUTE_A));
            SetbEditable(editableTargetTypes.Contains(EAttributeType.ATTRIBUTE_B));
        }

        /// <summary>
        /// The border is painted only on an editable component, which marks it visually; the layout
        /// starts with all three borders off.
        /// </summary>
        private void SetLEditable(bool editable)
        {
            m_pnlTarTolLAB.LEditable = editable;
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
        #endregion

        #region Windows Controls

        /// <summary>
        /// Builds the child controls and applies their localized layout and text from the resource
        /// file. Ink wells start LightGray with no name until Reload fills them. The tolerance
        /// widgets start with both tolerances editable until SetEditableTarTols changes them.
        /// </summary>
        private void InitializeComponent()
        {
          System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PnlTarget3ColorOverprint));
          this.m_lblTolerances = new ScalableLabel();
          this.m_lblDeltaE = new ScalableLabel();
          this.m_pnlFilterSelector = new PnlFilterSelector();
          this.m_InkWell1 = new BtnInkWell();
          this.m_pnlTarTolDensity = new PnlTarTolDataWidget();
          this.m_pnlTarTolLAB = new PnlEditableLABWidget();
          this.m_pnlTarTolHueError = new PnlTarTolDataWidget();
          this.m_lblHueError = new ScalableLabel();
          this.m_lblDensity = new ScalableLabel();
          this.m_lblColor = new ScalableLabel();
          this.m_lblInkName1 = new ScalableLabel();
          this.m_lblGrayness = new ScalableLabel();
          this.m_pnlTarTolGrayness = new PnlTarTolDataWidget();
          this.m_pnlTarTolDeltaE = new PnlTarTolDataWidget();
          this.m_lblInkName2 = new ScalableLabel();
          this.m_InkWell2 = new BtnInkWell();
          this.m_lblInkName3 = new ScalableLabel();
          this.m_InkWell3 = new BtnInkWell();
          this.m_lblInkName4 = new ScalableLabel();
          this.m_InkWell4 = new BtnInkWell();
          this.m_lbl3ColorOverprint = new ScalableLabel();
          this.m_lblTargets = new ScalableLabel();
          this.SuspendLayout();
          // 
          // m_lblTolerances
          // 
          resources.ApplyResources(this.m_lblTolerances, "m_lblTolerances");
          this.m_lblTolerances.BackColor = System.Drawing.Color.Transparent;
          this.m_lblTolerances.BorderColor = System.Drawing.Color.Red;
          this.m_lblTolerances.CausesValidation = false;
          resources.ApplyResources(this.m_lblTolerances, "m_lblTolerances");
          this.m_lblTolerances.ForeColor = System.Drawing.Color.Black;
          this.m_lblTolerances.Name = "m_lblTolerances";
          this.m_lblTolerances.PaintBorder = false;
          this.m_lblTolerances.AlraLioFontSize = AlraLio.UI.EFontSize.SIZE_6;
          this.m_lblTolerances.AlraLioFontSizeString = resources.GetString("m_lblTolerances.AlraLioFontSizeString");
          this.m_lblTolerances.AlraLioFontType = AlraLio.UI.EFontType.BOLD;
          // 
          // m_lblDeltaE
          // 
          resources.ApplyResources(this.m_lblDeltaE, "m_lblDeltaE");
          this.m_lblDeltaE.BackColor = System.Drawing.Color.Transparent;
          this.m_lblDeltaE.BorderColor = System.Drawing.Color.Red;
          this.m_lblDeltaE.CausesValidation = false;
          resources.ApplyResources(this.m_lblDeltaE, "m_lblDeltaE");
          this.m_lblDeltaE.ForeColor = System.Drawing.Color.Black;
          this.m_lblDeltaE.Name = "m_lblDeltaE";
          this.m_lblDeltaE.PaintBorder = false;
          this.m_lblDeltaE.AlraLioFontSize = AlraLio.UI.EFontSize.SIZE_6;
          this.m_lblDeltaE.AlraLioFontSizeString = resources.GetString("m_lblDeltaE.AlraLioFontSizeString");
          this.m_lblDeltaE.AlraLioFontType = AlraLio.UI.EFontType.BOLD;
          // 
          // m_pnlFilterSelector
          // 
          resources.ApplyResources(this.m_pnlFilterSelector, "m_pnlFilterSelector");
          this.m_pnlFilterSelector.BackColor = System.Drawing.Color.Transparent;
          this.m_pnlFilterSelector.BackGroundImageSelected = null;
          this.m_pnlFilterSelector.BackGroundImageUnSelected = null;
          resources.ApplyResources(this.m_pnlFilterSelector, "m_pnlFilterSelector");
          this.m_pnlFilterSelector.Name = "m_pnlFilterSelector";
          this.m_pnlFilterSelector.Selected = false;
          // 
          // m_InkWell1
          // 
          resources.ApplyResources(this.m_InkWell1, "m_InkWell1");
          this.m_InkWell1.AllowSelection = false;
          this.m_InkWell1.BackColor = System.Drawing.Color.Transparent;
          this.m_InkWell1.ColorName = "";
          resources.ApplyResources(this.m_InkWell1, "m_InkWell1");
          this.m_InkWell1.Icon = null;
          this.m_InkWell1.IconLocation = new System.Drawing.Point(0, 0);
          this.m_InkWell1.IconSize = new System.Drawing.Size(0, 0);
          this.m_InkWell1.InActive = false;
          this.m_InkWell1.InkColor = System.Drawing.Color.LightGray;
          this.m_InkWell1.Name = "m_InkWell1";
          this.m_InkWell1.Selected = false;
          this.m_InkWell1.ShowInkWellLabel = false;
          this.m_InkWell1.TransparentColor = System.Drawing.Color.FromArgb(255, 0, 0);
          this.m_InkWell1.AlraLioFontSize = AlraLio.UI.EFontSize.SIZE_6;
          this.m_InkWell1.AlraLioFontSizeString = resources.GetString("m_InkWell1.AlraLioFontSizeString");
          this.m_InkWell1.AlraLioFontStyle = AlraLio.UI.EFontStyle.Regular;
          this.m_InkWell1.AlraLioFontType = AlraLio.UI.EFontType.NORMAL;
          // 
          // m_pnlTarTolDensity
          // 
          resources.ApplyResources(this.m_pnlTarTolDensity, "m_pnlTarTolDensity");
          this.m_pnlTarTolDensity.ActionToleranceEditable = true;
          this.m_pnlTarTolDensity.BackColor = System.Drawing.Color.Transparent;
          this.m_pnlTarTolDensity.BackGroundImageSelected = null;
          this.m_pnlTarTolDensity.BackGroundImageUnSelected = null;
          this.m_pnlTarTolDensity.BorderColorTarget = System.Drawing.Color.FromArgb(((int)(((byte)(105)))), ((int)(((byte)(185)))), ((int)(((byte)(40)))));
          this.m_pnlTarTolDensity.ControlToleranceEditable = true;
          resources.ApplyResources(this.m_pnlTarTolDensity, "m_pnlTarTolDensity");
          this.m_pnlTarTolDensity.ForeColor = System.Drawing.Color.Black;
          this.m_pnlTarTolDensity.Name = "m_pnlTarTolDensity";
          this.m_pnlTarTolDensity.PaintBorderActionTolerance = true;
          this.m_pnlTarTolDensity.PaintBorderControlTolerance = true;
          this.m_pnlTarTolDensity.PaintBorderTarget = true;
          this.m_pnlTarTolDensity.Selected = false;
          // 
          // m_pnlTarTolLAB
          // 
          resources.ApplyResources(this.m_pnlTarTolLAB, "m_pnlTarTolLAB");
          this.m_pnlTarTolLAB.BackColor = System.Drawing.Color.Transparent;
          this.m_pnlTarTolLAB.BackGroundImageSelected = null;
          this.m_pnlTarTolLAB.BackGroundImageUnSelected = null;
          this.m_pnlTarTolLAB.BorderColora = System.Drawing.Color.FromArgb(((int)(((byte)(105)))), ((int)(((byte)(185)))), ((int)(((byte)(40)))));
          this.m_pnlTarTolLAB.BorderColorb = System.Drawing.Color.FromArgb(((int)(((byte)(105)))), ((int)(((byte)(185)))), ((int)(((byte)(40)))));
          this.m_pnlTarTolLAB.BorderColorL = System.Drawing.Color.FromArgb(((int)(((byte)(105)))), ((int)(((byte)(185)))), ((int)(((byte)(40)))));
          resources.ApplyResources(this.m_pnlTarTolLAB, "m_pnlTarTolLAB");
          this.m_pnlTarTolLAB.ForeColor = System.Drawing.Color.Black;
          this.m_pnlTarTolLAB.Name = "m_pnlTarTolLAB";
          this.m_pnlTarTolLAB.PaintBordera = false;
          this.m_pnlTarTolLAB.PaintBorderb = false;
          this.m_pnlTarTolLAB.PaintBorderL = false;
          this.m_pnlTarTolLAB.Selected = false;
          // 
          // m_pnlTarTolHueError
          // 
          resources.ApplyResources(this.m_pnlTarTolHueError, "m_pnlTarTolHueError");
          this.m_pnlTarTolHueError.ActionToleranceEditable = true;
          this.m_pnlTarTolHueError.BackColor = System.Drawing.Color.Transparent;
          this.m_pnlTarTolHueError.BackGroundImageSelected = null;
          this.m_pnlTarTolHueError.BackGroundImageUnSelected = null;
          this.m_pnlTarTolHueError.BorderColorTarget = System.Drawing.Color.FromArgb(((int)(((byte)(105)))), ((int)(((byte)(185)))), ((int)(((byte)(40)))));
          this.m_pnlTarTolHueError.ControlToleranceEditable = true;
          resources.ApplyResources(this.m_pnlTarTolHueError, "m_pnlTarTolHueError");
          this.m_pnlTarTolHueError.ForeColor = System.Drawing.Color.Black;
          this.m_pnlTarTolHueError.Name = "m_pnlTarTolHueError";
          this.m_pnlTarTolHueError.PaintBorderActionTolerance = true;
          this.m_pnlTarTolHueError.PaintBorderControlTolerance = true;
          this.m_pnlTarTolHueError.PaintBorderTarget = true;
          this.m_pnlTarTolHueError.Selected = false;
          // 
          // m_lblHueError
          // 
          resources.ApplyResources(this.m_lblHueError, "m_lblHueError");
          this.m_lblHueError.BackColor = System.Drawing.Color.Transparent;
          this.m_lblHueError.BorderColor = System.Drawing.Color.Red;
          this.m_lblHueError.CausesValidation = false;
          resources.ApplyResources(this.m_lblHueError, "m_lblHueError");
          this.m_lblHueError.ForeColor = System.Drawing.Color.Black;
          this.m_lblHueError.Name = "m_lblHueError";
          this.m_lblHueError.PaintBorder = false;
          this.m_lblHueError.AlraLioFontSize = AlraLio.UI.EFontSize.SIZE_6;
          this.m_lblHueError.AlraLioFontSizeString = resources.GetString("m_lblHueError.AlraLioFontSizeString");
          this.m_lblHueError.AlraLioFontType = AlraLio.UI.EFontType.BOLD;
          // 
          // m_lblDensity
          // 
          resources.ApplyResources(this.m_lblDensity, "m_lblDensity");
          this.m_lblDensity.BackColor = System.Drawing.Color.Transparent;
          this.m_lblDensity.BorderColor = System.Drawing.Color.Red;
          this.m_lblDensity.CausesValidation = false;
          resources.ApplyResources(this.m_lblDensity, "m_lblDensity");
          this.m_lblDensity.ForeColor = System.Drawing.Color.Black;
          this.m_lblDensity.Name = "m_lblDensity";
          this.m_lblDensity.PaintBorder = false;
          this.m_lblDensity.AlraLioFontSize = AlraLio.UI.EFontSize.SIZE_6;
          this.m_lblDensity.AlraLioFontSizeString = resources.GetString("m_lblDensity.AlraLioFontSizeString");
          this.m_lblDensity.AlraLioFontType = AlraLio.UI.EFontType.BOLD;
          // 
          // m_lblColor
          // 
          resources.ApplyResources(this.m_lblColor, "m_lblColor");
          this.m_lblColor.BackColor = System.Drawing.Color.Transparent;
          this.m_lblColor.BorderColor = System.Drawing.Color.Red;
          this.m_lblColor.CausesValidation = false;
          resources.ApplyResources(this.m_lblColor, "m_lblColor");
          this.m_lblColor.ForeColor = System.Drawing.Color.Black;
          this.m_lblColor.Name = "m_lblColor";
          this.m_lblColor.PaintBorder = false;
          this.m_lblColor.AlraLioFontSize = AlraLio.UI.EFontSize.SIZE_6;
          this.m_lblColor.AlraLioFontSizeString = resources.GetString("m_lblColor.AlraLioFontSizeString");
          this.m_lblColor.AlraLioFontType = AlraLio.UI.EFontType.BOLD;
          // 
          // m_lblInkName1
          // 
          resources.ApplyResources(this.m_lblInkName1, "m_lblInkName1");
          this.m_lblInkName1.BackColor = System.Drawing.Color.Transparent;
          this.m_lblInkName1.BorderColor = System.Drawing.Color.Red;
          this.m_lblInkName1.CausesValidation = false;
          resources.ApplyResources(this.m_lblInkName1, "m_lblInkName1");
          this.m_lblInkName1.ForeColor = System.Drawing.Color.Black;
          this.m_lblInkName1.Name = "m_lblInkName1";
          this.m_lblInkName1.PaintBorder = false;
          this.m_lblInkName1.AlraLioFontSize = AlraLio.UI.EFontSize.SIZE_5;
          this.m_lblInkName1.AlraLioFontSizeString = resources.GetString("m_lblInkName1.AlraLioFontSizeString");
          this.m_lblInkName1.AlraLioFontType = AlraLio.UI.EFontType.BOLD;
          // 
          // m_lblGrayness
          // 
          resources.ApplyResources(this.m_lblGrayness, "m_lblGrayness");
          this.m_lblGrayness.BackColor = System.Drawing.Color.Transparent;
          this.m_lblGrayness.BorderColor = System.Drawing.Color.Red;
          this.m_lblGrayness.CausesValidation = false;
          resources.ApplyResources(this.m_lblGrayness, "m_lblGrayness");
          this.m_lblGrayness.ForeColor = System.Drawing.Color.Black;
          this.m_lblGrayness.Name = "m_lblGrayness";
          this.m_lblGrayness.PaintBorder = false;
          this.m_lblGrayness.AlraLioFontSize = AlraLio.UI.EFontSize.SIZE_6;
          this.m_lblGrayness.AlraLioFontSizeString = resources.GetString("m_lblGrayness.AlraLioFontSizeString");
          this.m_lblGrayness.AlraLioFontType = AlraLio.UI.EFontType.BOLD;
          // 
          // m_pnlTarTolGrayness
          // 
          resources.ApplyResources(this.m_pnlTarTolGrayness, "m_pnlTarTolGrayness");
          this.m_pnlTarTolGrayness.ActionToleranceEditable = true;
          this.m_pnlTarTolGrayness.BackColor = System.Drawing.Color.Transparent;
          this.m_pnlTarTolGrayness.BackGroundImageSelected = null;
          this.m_pnlTarTolGrayness.BackGroundImageUnSelected = null;
          this.m_pnlTarTolGrayness.BorderColorTarget = System.Drawing.Color.FromArgb(((int)(((byte)(105)))), ((int)(((byte)(185)))), ((int)(((byte)(40)))));
          this.m_pnlTarTolGrayness.ControlToleranceEditable = true;
          resources.ApplyResources(this.m_pnlTarTolGrayness, "m_pnlTarTolGrayness");
          this.m_pnlTarTolGrayness.ForeColor = System.Drawing.Color.Black;
          this.m_pnlTarTolGrayness.Name = "m_pnlTarTolGrayness";
          this.m_pnlTarTolGrayness.PaintBorderActionTolerance = true;
          this.m_pnlTarTolGrayness.PaintBorderControlTolerance = true;
          this.m_pnlTarTolGrayness.PaintBorderTarget = true;
          this.m_pnlTarTolGrayness.Selected = false;
          // 
          // m_pnlTarTolDeltaE
          // 
          resources.ApplyResources(this.m_pnlTarTolDeltaE, "m_pnlTarTolDeltaE");
          this.m_pnlTarTolDeltaE.ActionToleranceEditable = true;
          this.m_pnlTarTolDeltaE.BackColor = System.Drawing.Color.Transparent;
          this.m_pnlTarTolDeltaE.BackGroundImageSelected = null;
          this.m_pnlTarTolDeltaE.BackGroundImageUnSelected = null;
          this.m_pnlTarTolDeltaE.BorderColorTarget = System.Drawing.Color.FromArgb(((int)(((byte)(105)))), ((int)(((byte)(185)))), ((int)(((byte)(40)))));
          this.m_pnlTarTolDeltaE.ControlToleranceEditable = true;
          resources.ApplyResources(this.m_pnlTarTolDeltaE, "m_pnlTarTolDeltaE");
          this.m_pnlTarTolDeltaE.ForeColor = System.Drawing.Color.Black;
          this.m_pnlTarTolDeltaE.Name = "m_pnlTarTolDeltaE";
          this.m_pnlTarTolDeltaE.PaintBorderActionTolerance = true;
          this.m_pnlTarTolDeltaE.PaintBorderControlTolerance = true;
          this.m_pnlTarTolDeltaE.PaintBorderTarget = true;
          this.m_pnlTarTolDeltaE.Selected = false;
          // 
          // m_lblInkName2
          // 
          resources.ApplyResources(this.m_lblInkName2, "m_lblInkName2");
          this.m_lblInkName2.BackColor = System.Drawing.Color.Transparent;
          this.m_lblInkName2.BorderColor = System.Drawing.Color.Red;
          this.m_lblInkName2.CausesValidation = false;
          resources.ApplyResources(this.m_lblInkName2, "m_lblInkName2");
          this.m_lblInkName2.ForeColor = System.Drawing.Color.Black;
          this.m_lblInkName2.Name = "m_lblInkName2";
          this.m_lblInkName2.PaintBorder = false;
          this.m_lblInkName2.AlraLioFontSize = AlraLio.UI.EFontSize.SIZE_5;
          this.m_lblInkName2.AlraLioFontSizeString = resources.GetString("m_lblInkName2.AlraLioFontSizeString");
          this.m_lblInkName2.AlraLioFontType = AlraLio.UI.EFontType.BOLD;
          // 
          // m_InkWell2
          // 
          resources.ApplyResources(this.m_InkWell2, "m_InkWell2");
          this.m_InkWell2.AllowSelection = false;
          this.m_InkWell2.BackColor = System.Drawing.Color.Transparent;
          this.m_InkWell2.ColorName = "";
          resources.ApplyResources(this.m_InkWell2, "m_InkWell2");
          this.m_InkWell2.Icon = null;
          this.m_InkWell2.IconLocation = new System.Drawing.Point(0, 0);
          this.m_InkWell2.IconSize = new System.Drawing.Size(0, 0);
          this.m_InkWell2.InActive = false;
          this.m_InkWell2.InkColor = System.Drawing.Color.LightGray;
          this.m_InkWell2.Name = "m_InkWell2";
          this.m_InkWell2.Selected = false;
          this.m_InkWell2.ShowInkWellLabel = false;
          this.m_InkWell2.TransparentColor = System.Drawing.Color.FromArgb(255, 0, 0);
          this.m_InkWell2.AlraLioFontSize = AlraLio.UI.EFontSize.SIZE_6;
          this.m_InkWell2.AlraLioFontSizeString = resources.GetString("m_InkWell2.AlraLioFontSizeString");
          this.m_InkWell2.AlraLioFontStyle = AlraLio.UI.EFontStyle.Regular;
          this.m_InkWell2.AlraLioFontType = AlraLio.UI.EFontType.NORMAL;
          // 
          // m_lblInkName3
          // 
          resources.ApplyResources(this.m_lblInkName3, "m_lblInkName3");
          this.m_lblInkName3.BackColor = System.Drawing.Color.Transparent;
          this.m_lblInkName3.BorderColor = System.Drawing.Color.Red;
          this.m_lblInkName3.CausesValidation = false;
          resources.ApplyResources(this.m_lblInkName3, "m_lblInkName3");
          this.m_lblInkName3.ForeColor = System.Drawing.Color.Black;
          this.m_lblInkName3.Name = "m_lblInkName3";
          this.m_lblInkName3.PaintBorder = false;
          this.m_lblInkName3.AlraLioFontSize = AlraLio.UI.EFontSize.SIZE_5;
          this.m_lblInkName3.AlraLioFontSizeString = resources.GetString("m_lblInkName3.AlraLioFontSizeString");
          this.m_lblInkName3.AlraLioFontType = AlraLio.UI.EFontType.BOLD;
          // 
          // m_InkWell3
          // 
          resources.ApplyResources(this.m_InkWell3, "m_InkWell3");
          this.m_InkWell3.AllowSelection = false;
          this.m_InkWell3.BackColor = System.Drawing.Color.Transparent;
          this.m_InkWell3.ColorName = "";
          resources.ApplyResources(this.m_InkWell3, "m_InkWell3");
          this.m_InkWell3.Icon = null;
          this.m_InkWell3.IconLocation = new System.Drawing.Point(0, 0);
          this.m_InkWell3.IconSize = new System.Drawing.Size(0, 0);
          this.m_InkWell3.InActive = false;
          this.m_InkWell3.InkColor = System.Drawing.Color.LightGray;
          this.m_InkWell3.Name = "m_InkWell3";
          this.m_InkWell3.Selected = false;
          this.m_InkWell3.ShowInkWellLabel = false;
          this.m_InkWell3.TransparentColor = System.Drawing.Color.FromArgb(255, 0, 0);
          this.m_InkWell3.AlraLioFontSize = AlraLio.UI.EFontSize.SIZE_6;
          this.m_InkWell3.AlraLioFontSizeString = resources.GetString("m_InkWell3.AlraLioFontSizeString");
          this.m_InkWell3.AlraLioFontStyle = AlraLio.UI.EFontStyle.Regular;
          this.m_InkWell3.AlraLioFontType = AlraLio.UI.EFontType.NORMAL;
          // 
          // m_lblInkName4
          // 
          resources.ApplyResources(this.m_lblInkName4, "m_lblInkName4");
          this.m_lblInkName4.BackColor = System.Drawing.Color.Transparent;
          this.m_lblInkName4.BorderColor = System.Drawing.Color.Red;
          this.m_lblInkName4.CausesValidation = false;
          resources.ApplyResources(this.m_lblInkName4, "m_lblInkName4");
          this.m_lblInkName4.ForeColor = System.Drawing.Color.Black;
          this.m_lblInkName4.Name = "m_lblInkName4";
          this.m_lblInkName4.PaintBorder = false;
          this.m_lblInkName4.AlraLioFontSize = AlraLio.UI.EFontSize.SIZE_5;
          this.m_lblInkName4.AlraLioFontSizeString = resources.GetString("m_lblInkName4.AlraLioFontSizeString");
          this.m_lblInkName4.AlraLioFontType = AlraLio.UI.EFontType.BOLD;
          // 
          // m_InkWell4
          // 
          resources.ApplyResources(this.m_InkWell4, "m_InkWell4");
          this.m_InkWell4.AllowSelection = false;
          this.m_InkWell4.BackColor = System.Drawing.Color.Transparent;
          this.m_InkWell4.ColorName = "";
          resources.ApplyResources(this.m_InkWell4, "m_InkWell4");
          this.m_InkWell4.Icon = null;
          this.m_InkWell4.IconLocation = new System.Drawing.Point(0, 0);
          this.m_InkWell4.IconSize = new System.Drawing.Size(0, 0);
          this.m_InkWell4.InActive = false;
          this.m_InkWell4.InkColor = System.Drawing.Color.LightGray;
          this.m_InkWell4.Name = "m_InkWell4";
          this.m_InkWell4.Selected = false;
          this.m_InkWell4.ShowInkWellLabel = false;
          this.m_InkWell4.TransparentColor = System.Drawing.Color.FromArgb(255, 0, 0);
          this.m_InkWell4.AlraLioFontSize = AlraLio.UI.EFontSize.SIZE_6;
          this.m_InkWell4.AlraLioFontSizeString = resources.GetString("m_InkWell4.AlraLioFontSizeString");
          this.m_InkWell4.AlraLioFontStyle = AlraLio.UI.EFontStyle.Regular;
          this.m_InkWell4.AlraLioFontType = AlraLio.UI.EFontType.NORMAL;
          // 
          // m_lbl3ColorOverprint
          // 
          resources.ApplyResources(this.m_lbl3ColorOverprint, "m_lbl3ColorOverprint");
          this.m_lbl3ColorOverprint.BackColor = System.Drawing.Color.Transparent;
          this.m_lbl3ColorOverprint.BorderColor = System.Drawing.Color.Red;
          this.m_lbl3ColorOverprint.CausesValidation = false;
          resources.ApplyResources(this.m_lbl3ColorOverprint, "m_lbl3ColorOverprint");
          this.m_lbl3ColorOverprint.ForeColor = System.Drawing.Color.Black;
          this.m_lbl3ColorOverprint.Name = "m_lbl3ColorOverprint";
          this.m_lbl3ColorOverprint.PaintBorder = false;
          this.m_lbl3ColorOverprint.AlraLioFontSize = AlraLio.UI.EFontSize.SIZE_9;
          this.m_lbl3ColorOverprint.AlraLioFontSizeString = resources.GetString("m_lbl3ColorOverprint.AlraLioFontSizeString");
          this.m_lbl3ColorOverprint.AlraLioFontType = AlraLio.UI.EFontType.BOLD;
          // 
          // m_lblTargets
          // 
          resources.ApplyResources(this.m_lblTargets, "m_lblTargets");
          this.m_lblTargets.BackColor = System.Drawing.Color.Transparent;
          this.m_lblTargets.BorderColor = System.Drawing.Color.Red;
          this.m_lblTargets.CausesValidation = false;
          resources.ApplyResources(this.m_lblTargets, "m_lblTargets");
          this.m_lblTargets.ForeColor = System.Drawing.Color.Black;
          this.m_lblTargets.Name = "m_lblTargets";
          this.m_lblTargets.PaintBorder = false;
          this.m_lblTargets.AlraLioFontSize = AlraLio.UI.EFontSize.SIZE_6;
          this.m_lblTargets.AlraLioFontSizeString = resources.GetString("m_lblTargets.AlraLioFontSizeString");
          this.m_lblTargets.AlraLioFontType = AlraLio.UI.EFontType.BOLD;
          // 
          // $this
          // 
          resources.ApplyResources(this, "$this");
          this.Controls.Add(this.m_lblTolerances);
          this.Controls.Add(this.m_lblDeltaE);
          this.Controls.Add(this.m_pnlFilterSelector);
          this.Controls.Add(this.m_InkWell1);
          this.Controls.Add(this.m_pnlTarTolDensity);
          this.Controls.Add(this.m_pnlTarTolLAB);
          this.Controls.Add(this.m_pnlTarTolHueError);
          this.Controls.Add(this.m_lblHueError);
          this.Controls.Add(this.m_lblDensity);
          this.Controls.Add(this.m_lblColor);
          this.Controls.Add(this.m_lblInkName1);
          this.Controls.Add(this.m_lblGrayness);
          this.Controls.Add(this.m_pnlTarTolGrayness);
          this.Controls.Add(this.m_pnlTarTolDeltaE);
          this.Controls.Add(this.m_lblInkName2);
          this.Controls.Add(this.m_InkWell2);
          this.Controls.Add(this.m_lblInkName3);
          this.Controls.Add(this.m_InkWell3);
          this.Controls.Add(this.m_lblInkName4);
          this.Controls.Add(this.m_InkWell4);
          this.Controls.Add(this.m_lbl3ColorOverprint);
          this.Controls.Add(this.m_lblTargets);
          resources.ApplyResources(this, "$this");
          this.Name = "PnlTarget3ColorOverprint";
          this.ResumeLayout(false);

        }
        #endregion
    }
}
