/*
 * Shows a paper target's color, name, and density, brightness, delta E and LAB target/tolerance
 * values, and writes edited LAB values back to it. SetTargetPaper must run first: it stores the
 * target, attaches the filter and LAB handlers, then calls Reload to fill every widget from the
 * target. LAB edits from the LAB widget are kept in m_currentLAB and previewed in the ink well,
 * but they reach the target only when UpdateValues is called and the LAB differs from the stored
 * L, a and b targets. Filter selections are written to the target's density response as soon as
 * they happen. SetEditableTarTols turns lists of attribute types into per-widget edit flags.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using AlraLio.UI.Scalable.Control;
using AlraLio.ColorEnumerations;
using ATSIICore.Targets;
using AlraLio.ColorEnumerations.ColorStructs;
using AlraLio.ColorEnumerations.ColorXMLReaderWriter;


namespace ATSIICore.UI.TargetPanels
{
	/// <summary>
	/// Panel that displays and edits the paper target and its tolerances.
	/// </summary>
	public class PnlTargetPaper : ScalablePanel, IReloadable
	{
		#region Data Members

		private PnlFilterSelector m_pnlFilterSelector;
		private BtnInkWell m_InkWell;

		private PnlTarTolDataWidget m_pnlTarTolDensity;
		private PnlEditableLABWidget m_pnlTarTolLAB;
		private PnlTarTolDataWidget m_pnlTarTolBrightness;

		private ScalableLabel m_lblBrightness;
		private ScalableLabel m_lblDensity;
		private ScalableLabel m_lblColor;
		private ScalableLabel m_lblInkName;		

		private ScalableLabel m_lblPaper;

		private TargetPaper m_targetPaper;

		private ScalableLabel m_lblTolerances;
		private ScalableLabel m_lblTargets;  
		private PnlTarTolDataWidget m_pnlTarTolDeltaE;		
		private ScalableLabel m_lblDeltaE;

		/// <summary>
		/// The LAB value currently shown and possibly edited. LABChanged compares it against the
		/// target's L, a and b Target values to decide whether UpdateValues has anything to write.
		/// </summary>
		private CIELABCOORD m_currentLAB;
		#endregion

		/// <summary>
		/// Constructor used by the Visual Studio
		/// </summary>
		public PnlTargetPaper()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		public void SetFilterEditable(bool bEditable)
		{
			m_pnlFilterSelector.SetEditable(bEditable);
		}

		/// <summary>
		/// Sets up this panel to display the specified TargetPaper object in the standard mobile UI design
		/// </summary>
		/// <param name="targetPaper">The TargetPaper object to be displayed</param>
		public void SetTargetPaper(TargetPaper targetPaper)
		{
			// The argument is checked before any field or handler changes, so a null call leaves
			// the panel as it was.
			if( targetPaper == null )
				throw new ArgumentNullException("targetPaper");

			m_targetPaper = targetPaper;

			//INSM001595, Setting the m_currentLAB value on switching between the color collection
			m_pnlFilterSelector.eDensityResponseSelectedEvent += new PnlFilterSelector.DensityResponseSelected(FilterChanged);
			// The handlers are attached before Reload, so filter and LAB changes made after
			// loading reach this panel and its target.
			m_pnlTarTolLAB.eLABChangedEvent += new PnlEditableLABWidget.LABChangedEvent(LABChangedEvent);			
			Reload();
		}

		/// <summary>
		/// Updates the m_currentLAB member to the corresponding values from the TargetPaper.
		/// In case of objects overriding the TargetPaper class, this also builds the object within 
		/// this UI control I.e. for the Target paper in the color scale - strip and solids, the objecty are built. 
		/// </summary>
		public virtual void UpdateLABValues()
		{
			// The LAB here comes from the target color's ColorData, while Reload takes it from the
			// L, a and b TarTol targets. If those two sources differ, LABChanged is true after
			// this call, and a later UpdateValues writes the ColorData LAB into the TarTol
			// targets.
			m_currentLAB = m_targetPaper.TargetColor.ColorData.GetLab();
			m_pnlTarTolLAB.SetLabValues(m_currentLAB);
			m_InkWell.InkColor = m_targetPaper.TargetColor.GetColor();
		}

		#region IReloadable Members

		/// <summary>
		/// Forces the panel to reload the values from the target it is currently displaying.
		/// </summary>
		public void Reload()
		{
			// Reload needs a target from SetTargetPaper; calling it before then throws.
			if( m_targetPaper == null )
				throw new ApplicationException("Cannot reload panel that does not have data.");

			Color rgbColor = m_targetPaper.TargetColor.GetColor();
			m_InkWell.InkColor = rgbColor;

			m_lblInkName.Text = m_targetPaper.TargetColor.ColorName;

			m_pnlTarTolDensity.SetTarTolData( m_targetPaper.PaperDensityTarTol );
			m_pnlTarTolBrightness.SetTarTolData( m_targetPaper.PaperBrightnessTarTol );
			m_pnlTarTolDeltaE.SetTarTolData( m_targetPaper.PaperDeltaETarTol );

			// Rebuilding m_currentLAB from the same three targets that LABChanged reads makes
			// LABChanged false straight after a reload.
			m_currentLAB = new CIELABCOORD(m_targetPaper.PaperLTarTol.Target, m_targetPaper.PaperATarTol.Target, m_targetPaper.PaperBTarTol.Target);
			m_pnlTarTolLAB.SetLabValues(m_currentLAB);

			// FilterChanged is detached while the selection is set from the target. If setting the
			// selection raises the event, FilterChanged does not run, so loading does not write
			// the density response back to the target. Removing a new delegate works because
			// delegates compare equal by method and instance.
			m_pnlFilterSelector.eDensityResponseSelectedEvent -= new PnlFilterSelector.DensityResponseSelected(FilterChanged);
			m_pnlFilterSelector.SetSelectedDensityResponse(m_targetPaper.TargetColor.DensityResponse);
			m_pnlFilterSelector.eDensityResponseSelectedEvent += new PnlFilterSelector.DensityResponseSelected(FilterChanged);
		}

		/// <summary>
		/// Forces the panel to apply the values displayed in the panel to the target it is currently displaying.
		/// </summary>
		public void UpdateValues()
		{
			// Nothing is written when the edited LAB still equals the stored targets.
			if( LABChanged )
			{
				// The new ColorData replaces only the LAB and keeps the existing
				// illuminant/observer and density status. The L, a and b targets are updated too,
				// so LABChanged is false afterwards.
				ColorData newColorData = new ColorData( m_currentLAB, m_targetPaper.TargetColor.
					ColorData.GetIllumOBS(), m_targetPaper.TargetColor.ColorData.GetDensityStatus() );
				m_targetPaper.PaperLTarTol.Target = m_currentLAB.L;
				m_targetPaper.PaperATarTol.Target = m_currentLAB.a;
				m_targetPaper.PaperBTarTol.Target = m_currentLAB.b;
				m_targetPaper.TargetColor.ColorData = newColorData;
			}
		}

		#endregion

		/// <summary>
		/// This method makes the brightness and delta E items visible or not
		/// </summary>
		/// <param name="bVisible">A flag, when true the brightness and delta E items are displayed, otherwise they are 
		/// hidden</param>
		public void SetDensityOnlyVisibleItems( bool bVisible )
		{
			// When true, the brightness and delta E widgets and their labels are shown; when
			// false, they are hidden and only density and LAB remain.
			m_pnlTarTolBrightness.Visible = bVisible;
			m_lblBrightness.Visible = bVisible;
			m_pnlTarTolDeltaE.Visible = bVisible;
			m_lblDeltaE.Visible = bVisible;
		}

		/// <summary>
		/// Sets which tolerances are editable
		/// </summary>
		/// <param name="allowLabChange">When true the LAB tolerance are editeable</param>
		/// <param name="editableTargetTypes">A collection of the target data element types that are editable.</param>
		/// <param name="editableActionToleranceTypes">A collection of the action tolerance data element types that are editable.</param>
		/// <param name="editableControlToleranceTypes">A collection of the control tolerance data element types that are editable.</param>
		public void SetEditableTarTols(bool allowLabChange, List<EAttributeType> editableTargetTypes, List<EAttributeType> editableActionToleranceTypes, List<EAttributeType> editableControlToleranceTypes)
		{
			// Each list is only read, with Contains. Every list must be non-null, since each one
			// is read by at least one of these calls.
			SetLABEditable(allowLabChange, editableTargetTypes);
			SetDeltaEEditable(editableActionToleranceTypes, editableControlToleranceTypes);
			SetDensityEditable(editableTargetTypes, editableActionToleranceTypes, editableControlToleranceTypes);
			SetBrightnessEditable(editableTargetTypes, editableActionToleranceTypes, editableControlToleranceTypes);
		}

		private void SetLABEditable(bool allowLabChange, ICollection<EAttributeType> editableTargetTypes)
		{
			// A LAB channel is editable only when allowLabChange is true and its attribute is in
			// the target list. For example, true with a list holding only ATTRIBUTE_L makes L
			// editable and a and b read-only. Each border is painted only for an editable channel.
			SetLEditable(allowLabChange && editableTargetTypes.Contains(EAttributeType.ATTRIBUTE_L));
			SetaEditable(allowLabChange && editableTargetTypes.Contains(EAttributeType.ATTRIBUTE_A));
			SetbEditable(allowLabChange && editableTargetTypes.Contains(EAttributeType.ATTRIBUTE_B));
		}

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

        private void SetDensityEditable(ICollection<EAttributeType> editableTargetTypes, ICollection<EAttributeType> editableActionToleranceTypes, ICollection<EAttributeType> editableControlToleranceTypes)
		{
			SetPnlTarTolDataWidgetEditable(m_pnlTarTolDensity, EAttributeType.ATTRIBUTE_DENSITY, 
				editableTargetTypes, editableActionToleranceTypes, editableControlToleranceTypes);
		}

        private void SetDeltaEEditable(ICollection<EAttributeType> actionToleranceTypes, ICollection<EAttributeType> controlToleranceTypes)
		{
			// Only the two tolerance flags are set for delta E; its TargetEditable is left as it
			// is.
			m_pnlTarTolDeltaE.ActionToleranceEditable = ContainsDeltaEAttributeType(actionToleranceTypes);
			m_pnlTarTolDeltaE.ControlToleranceEditable = ContainsDeltaEAttributeType(controlToleranceTypes);
		}

        private bool ContainsDeltaEAttributeType(ICollection<EAttributeType> editableToleranceTypes)
		{
			// Any of the four delta E variants in the list makes the tolerance editable. An empty
			// list gives false.
			return editableToleranceTypes.Contains(EAttributeType.ATTRIBUTE_DELTAE_CIE2000) || 
				editableToleranceTypes.Contains(EAttributeType.ATTRIBUTE_DELTAE_CIE94) || 
				editableToleranceTypes.Contains(EAttributeType.ATTRIBUTE_DELTAE_CMC) || 
				editableToleranceTypes.Contains(EAttributeType.ATTRIBUTE_DELTAE_LAB);
		}

        private void SetBrightnessEditable(ICollection<EAttributeType> editableTargetTypes, ICollection<EAttributeType> editableActionToleranceTypes, ICollection<EAttributeType> editableControlToleranceTypes)
		{
			SetPnlTarTolDataWidgetEditable(m_pnlTarTolBrightness, EAttributeType.ATTRIBUTE_BRIGHTNESS, 
				editableTargetTypes, editableActionToleranceTypes, editableControlToleranceTypes);
		}

        /// <summary>
        /// Each of the three flags comes from its own list. For example, ATTRIBUTE_DENSITY in the
        /// target and control lists but not the action list makes the target and control tolerance
        /// editable and the action tolerance read-only.
        /// </summary>
        private void SetPnlTarTolDataWidgetEditable(PnlTarTolDataWidget tarTolWidget, EAttributeType attributeType, ICollection<EAttributeType> editableTargetTypes, ICollection<EAttributeType> editableActionToleranceTypes, ICollection<EAttributeType> editableControlToleranceTypes)
		{
			tarTolWidget.TargetEditable = editableTargetTypes.Contains(attributeType);
			tarTolWidget.ActionToleranceEditable = editableActionToleranceTypes.Contains(attributeType);
			tarTolWidget.ControlToleranceEditable = editableControlToleranceTypes.Contains(attributeType);
		}

		private void FilterChanged(EDensityResponse eResponse)
		{
			// This writes to the target at once and does not wait for UpdateValues.
			m_targetPaper.TargetColor.DensityResponse = eResponse;		
		}

		private bool LABChanged
		{
			get
			{
				return !m_currentLAB.Equals(new CIELABCOORD(m_targetPaper.PaperLTarTol.Target, m_targetPaper.PaperATarTol.Target, m_targetPaper.PaperBTarTol.Target));
			}
		}

		private void LABChangedEvent( CIELABCOORD labValues )
		{
			m_currentLAB = labValues;
			// The ink well previews the edited LAB, converted with the target's current
			// illuminant/observer. The target itself is not changed here.
			m_InkWell.InkColor = global::Util.ColorUtility.GetDisplayColor( m_currentLAB, m_targetPaper.TargetColor.ColorData.GetIllumOBS() );
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PnlTargetPaper));
			this.m_lblTolerances = new ScalableLabel();
			this.m_pnlFilterSelector = new PnlFilterSelector();
			this.m_InkWell = new BtnInkWell();
			this.m_pnlTarTolDensity = new PnlTarTolDataWidget();
			this.m_pnlTarTolLAB = new PnlEditableLABWidget();
			this.m_pnlTarTolBrightness = new PnlTarTolDataWidget();
			this.m_lblBrightness = new ScalableLabel();
			this.m_lblDensity = new ScalableLabel();
			this.m_lblColor = new ScalableLabel();
			this.m_lblInkName = new ScalableLabel();
			this.m_lblPaper = new ScalableLabel();
			this.m_lblTargets = new ScalableLabel();
			this.m_pnlTarTolDeltaE = new PnlTarTolDataWidget();
			this.m_lblDeltaE = new ScalableLabel();
			this.SuspendLayout();
			// 
			// m_lblTolerances
			// 
			this.m_lblTolerances.AccessibleDescription = resources.GetString("m_lblTolerances.AccessibleDescription");
			this.m_lblTolerances.AccessibleName = resources.GetString("m_lblTolerances.AccessibleName");
			this.m_lblTolerances.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_lblTolerances.Anchor")));
			this.m_lblTolerances.AutoSize = ((bool)(resources.GetObject("m_lblTolerances.AutoSize")));
			this.m_lblTolerances.BackColor = System.Drawing.Color.Transparent;
			this.m_lblTolerances.BorderColor = System.Drawing.Color.Red;
			this.m_lblTolerances.CausesValidation = false;
			this.m_lblTolerances.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_lblTolerances.Dock")));
			this.m_lblTolerances.Enabled = ((bool)(resources.GetObject("m_lblTolerances.Enabled")));
			this.m_lblTolerances.Font = ((System.Drawing.Font)(resources.GetObject("m_lblTolerances.Font")));
			this.m_lblTolerances.ForeColor = System.Drawing.Color.Black;
			this.m_lblTolerances.Image = ((System.Drawing.Image)(resources.GetObject("m_lblTolerances.Image")));
			this.m_lblTolerances.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_lblTolerances.ImageAlign")));
			this.m_lblTolerances.ImageIndex = ((int)(resources.GetObject("m_lblTolerances.ImageIndex")));
			this.m_lblTolerances.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_lblTolerances.ImeMode")));
			this.m_lblTolerances.Location = ((System.Drawing.Point)(resources.GetObject("m_lblTolerances.Location")));
			this.m_lblTolerances.Name = "m_lblTolerances";
			this.m_lblTolerances.PaintBorder = false;
			this.m_lblTolerances.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_lblTolerances.RightToLeft")));
			this.m_lblTolerances.Size = ((System.Drawing.Size)(resources.GetObject("m_lblTolerances.Size")));
			this.m_lblTolerances.TabIndex = ((int)(resources.GetObject("m_lblTolerances.TabIndex")));
			this.m_lblTolerances.Text = resources.GetString("m_lblTolerances.Text");
			this.m_lblTolerances.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_lblTolerances.TextAlign")));
			this.m_lblTolerances.Visible = ((bool)(resources.GetObject("m_lblTolerances.Visible")));
			this.m_lblTolerances.AlraLioFontSize = ((AlraLio.UI.EFontSize)(6));
			this.m_lblTolerances.AlraLioFontType = ((AlraLio.UI.EFontType)(0));
			// 
			// m_pnlFilterSelector
			// 
			this.m_pnlFilterSelector.AccessibleDescription = resources.GetString("m_pnlFilterSelector.AccessibleDescription");
			this.m_pnlFilterSelector.AccessibleName = resources.GetString("m_pnlFilterSelector.AccessibleName");
			this.m_pnlFilterSelector.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_pnlFilterSelector.Anchor")));
			this.m_pnlFilterSelector.AutoScroll = ((bool)(resources.GetObject("m_pnlFilterSelector.AutoScroll")));
			this.m_pnlFilterSelector.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("m_pnlFilterSelector.AutoScrollMargin")));
			this.m_pnlFilterSelector.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("m_pnlFilterSelector.AutoScrollMinSize")));
			this.m_pnlFilterSelector.BackColor = System.Drawing.Color.Transparent;
			this.m_pnlFilterSelector.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_pnlFilterSelector.BackgroundImage")));
			this.m_pnlFilterSelector.BackGroundImageSelected = null;
			this.m_pnlFilterSelector.BackGroundImageUnSelected = null;
			this.m_pnlFilterSelector.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_pnlFilterSelector.Dock")));
			this.m_pnlFilterSelector.Enabled = ((bool)(resources.GetObject("m_pnlFilterSelector.Enabled")));
			this.m_pnlFilterSelector.Font = ((System.Drawing.Font)(resources.GetObject("m_pnlFilterSelector.Font")));
			this.m_pnlFilterSelector.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_pnlFilterSelector.ImeMode")));
			this.m_pnlFilterSelector.Location = ((System.Drawing.Point)(resources.GetObject("m_pnlFilterSelector.Location")));
			this.m_pnlFilterSelector.Name = "m_pnlFilterSelector";
			this.m_pnlFilterSelector.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_pnlFilterSelector.RightToLeft")));
			this.m_pnlFilterSelector.Selected = false;
			this.m_pnlFilterSelector.Size = ((System.Drawing.Size)(resources.GetObject("m_pnlFilterSelector.Size")));
			this.m_pnlFilterSelector.TabIndex = ((int)(resources.GetObject("m_pnlFilterSelector.TabIndex")));
			this.m_pnlFilterSelector.Visible = ((bool)(resources.GetObject("m_pnlFilterSelector.Visible")));
			// 
			// m_InkWell
			// 
			this.m_InkWell.AccessibleDescription = resources.GetString("m_InkWell.AccessibleDescription");
			this.m_InkWell.AccessibleName = resources.GetString("m_InkWell.AccessibleName");
			this.m_InkWell.AllowSelection = false;
			this.m_InkWell.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_InkWell.Anchor")));
			this.m_InkWell.BackColor = System.Drawing.Color.Transparent;
			this.m_InkWell.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_InkWell.BackgroundImage")));
			this.m_InkWell.ColorName = "";
			this.m_InkWell.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_InkWell.Dock")));
			this.m_InkWell.Enabled = ((bool)(resources.GetObject("m_InkWell.Enabled")));
			this.m_InkWell.Font = ((System.Drawing.Font)(resources.GetObject("m_InkWell.Font")));
			this.m_InkWell.Icon = null;
			this.m_InkWell.IconLocation = new System.Drawing.Point(0, 0);
			this.m_InkWell.IconSize = new System.Drawing.Size(0, 0);
			this.m_InkWell.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_InkWell.ImeMode")));
			this.m_InkWell.InActive = false;
			this.m_InkWell.InkColor = System.Drawing.Color.LightGray;
			this.m_InkWell.Location = ((System.Drawing.Point)(resources.GetObject("m_InkWell.Location")));
			this.m_InkWell.Name = "m_InkWell";
			this.m_InkWell.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_InkWell.RightToLeft")));
			this.m_InkWell.Selected = false;
			this.m_InkWell.ShowInkWellLabel = false;
			this.m_InkWell.Size = ((System.Drawing.Size)(resources.GetObject("m_InkWell.Size")));
			this.m_InkWell.TabIndex = ((int)(resources.GetObject("m_InkWell.TabIndex")));
			this.m_InkWell.Text = resources.GetString("m_InkWell.Text");
			this.m_InkWell.TextCentered = ((bool)(resources.GetObject("m_InkWell.TextCentered")));
			this.m_InkWell.TextXOffset = ((int)(resources.GetObject("m_InkWell.TextXOffset")));
			this.m_InkWell.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(0)), ((System.Byte)(0)));
			this.m_InkWell.Visible = ((bool)(resources.GetObject("m_InkWell.Visible")));
			this.m_InkWell.AlraLioFontSize = ((AlraLio.UI.EFontSize)(6));
			this.m_InkWell.AlraLioFontStyle = ((AlraLio.UI.EFontStyle)(0));
			this.m_InkWell.AlraLioFontType = ((AlraLio.UI.EFontType)(1));
			// 
			// m_pnlTarTolDensity
			// 
			this.m_pnlTarTolDensity.AccessibleDescription = resources.GetString("m_pnlTarTolDensity.AccessibleDescription");
			this.m_pnlTarTolDensity.AccessibleName = resources.GetString("m_pnlTarTolDensity.AccessibleName");
			this.m_pnlTarTolDensity.ActionToleranceEditable = true;
			this.m_pnlTarTolDensity.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_pnlTarTolDensity.Anchor")));
			this.m_pnlTarTolDensity.AutoScroll = ((bool)(resources.GetObject("m_pnlTarTolDensity.AutoScroll")));
			this.m_pnlTarTolDensity.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("m_pnlTarTolDensity.AutoScrollMargin")));
			this.m_pnlTarTolDensity.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("m_pnlTarTolDensity.AutoScrollMinSize")));
			this.m_pnlTarTolDensity.BackColor = System.Drawing.Color.Transparent;
			this.m_pnlTarTolDensity.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_pnlTarTolDensity.BackgroundImage")));
			this.m_pnlTarTolDensity.BackGroundImageSelected = null;
			this.m_pnlTarTolDensity.BackGroundImageUnSelected = null;
			this.m_pnlTarTolDensity.BorderColorTarget = System.Drawing.Color.FromArgb(((System.Byte)(105)), ((System.Byte)(185)), ((System.Byte)(40)));
			this.m_pnlTarTolDensity.ControlToleranceEditable = true;
			this.m_pnlTarTolDensity.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_pnlTarTolDensity.Dock")));
			this.m_pnlTarTolDensity.Enabled = ((bool)(resources.GetObject("m_pnlTarTolDensity.Enabled")));
			this.m_pnlTarTolDensity.Font = ((System.Drawing.Font)(resources.GetObject("m_pnlTarTolDensity.Font")));
			this.m_pnlTarTolDensity.ForeColor = System.Drawing.Color.Black;
			this.m_pnlTarTolDensity.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_pnlTarTolDensity.ImeMode")));
			this.m_pnlTarTolDensity.Location = ((System.Drawing.Point)(resources.GetObject("m_pnlTarTolDensity.Location")));
			this.m_pnlTarTolDensity.Name = "m_pnlTarTolDensity";
			this.m_pnlTarTolDensity.PaintBorderActionTolerance = true;
			this.m_pnlTarTolDensity.PaintBorderControlTolerance = true;
			this.m_pnlTarTolDensity.PaintBorderTarget = true;
			this.m_pnlTarTolDensity.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_pnlTarTolDensity.RightToLeft")));
			this.m_pnlTarTolDensity.Selected = false;
			this.m_pnlTarTolDensity.Size = ((System.Drawing.Size)(resources.GetObject("m_pnlTarTolDensity.Size")));
			this.m_pnlTarTolDensity.TabIndex = ((int)(resources.GetObject("m_pnlTarTolDensity.TabIndex")));
			this.m_pnlTarTolDensity.Visible = ((bool)(resources.GetObject("m_pnlTarTolDensity.Visible")));
			// 
			// m_pnlTarTolLAB
			// 
			this.m_pnlTarTolLAB.AccessibleDescription = resources.GetString("m_pnlTarTolLAB.AccessibleDescription");
			this.m_pnlTarTolLAB.AccessibleName = resources.GetString("m_pnlTarTolLAB.AccessibleName");
			this.m_pnlTarTolLAB.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_pnlTarTolLAB.Anchor")));
			this.m_pnlTarTolLAB.AutoScroll = ((bool)(resources.GetObject("m_pnlTarTolLAB.AutoScroll")));
			this.m_pnlTarTolLAB.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("m_pnlTarTolLAB.AutoScrollMargin")));
			this.m_pnlTarTolLAB.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("m_pnlTarTolLAB.AutoScrollMinSize")));
			this.m_pnlTarTolLAB.BackColor = System.Drawing.Color.Transparent;
			this.m_pnlTarTolLAB.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_pnlTarTolLAB.BackgroundImage")));
			this.m_pnlTarTolLAB.BackGroundImageSelected = null;
			this.m_pnlTarTolLAB.BackGroundImageUnSelected = null;
			this.m_pnlTarTolLAB.BorderColora = System.Drawing.Color.FromArgb(((System.Byte)(105)), ((System.Byte)(185)), ((System.Byte)(40)));
			this.m_pnlTarTolLAB.BorderColorb = System.Drawing.Color.FromArgb(((System.Byte)(105)), ((System.Byte)(185)), ((System.Byte)(40)));
			this.m_pnlTarTolLAB.BorderColorL = System.Drawing.Color.FromArgb(((System.Byte)(105)), ((System.Byte)(185)), ((System.Byte)(40)));
			this.m_pnlTarTolLAB.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_pnlTarTolLAB.Dock")));
			this.m_pnlTarTolLAB.Enabled = ((bool)(resources.GetObject("m_pnlTarTolLAB.Enabled")));
			this.m_pnlTarTolLAB.Font = ((System.Drawing.Font)(resources.GetObject("m_pnlTarTolLAB.Font")));
			this.m_pnlTarTolLAB.ForeColor = System.Drawing.Color.Black;
			this.m_pnlTarTolLAB.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_pnlTarTolLAB.ImeMode")));
			this.m_pnlTarTolLAB.Location = ((System.Drawing.Point)(resources.GetObject("m_pnlTarTolLAB.Location")));
			this.m_pnlTarTolLAB.Name = "m_pnlTarTolLAB";
			this.m_pnlTarTolLAB.PaintBordera = true;
			this.m_pnlTarTolLAB.PaintBorderb = true;
			this.m_pnlTarTolLAB.PaintBorderL = true;
			this.m_pnlTarTolLAB.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_pnlTarTolLAB.RightToLeft")));
			this.m_pnlTarTolLAB.Selected = false;
			this.m_pnlTarTolLAB.Size = ((System.Drawing.Size)(resources.GetObject("m_pnlTarTolLAB.Size")));
			this.m_pnlTarTolLAB.TabIndex = ((int)(resources.GetObject("m_pnlTarTolLAB.TabIndex")));
			this.m_pnlTarTolLAB.Visible = ((bool)(resources.GetObject("m_pnlTarTolLAB.Visible")));
			// 
			// m_pnlTarTolBrightness
			// 
			this.m_pnlTarTolBrightness.AccessibleDescription = resources.GetString("m_pnlTarTolBrightness.AccessibleDescription");
			this.m_pnlTarTolBrightness.AccessibleName = resources.GetString("m_pnlTarTolBrightness.AccessibleName");
			this.m_pnlTarTolBrightness.ActionToleranceEditable = true;
			this.m_pnlTarTolBrightness.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_pnlTarTolBrightness.Anchor")));
			this.m_pnlTarTolBrightness.AutoScroll = ((bool)(resources.GetObject("m_pnlTarTolBrightness.AutoScroll")));
			this.m_pnlTarTolBrightness.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("m_pnlTarTolBrightness.AutoScrollMargin")));
			this.m_pnlTarTolBrightness.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("m_pnlTarTolBrightness.AutoScrollMinSize")));
			this.m_pnlTarTolBrightness.BackColor = System.Drawing.Color.Transparent;
			this.m_pnlTarTolBrightness.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_pnlTarTolBrightness.BackgroundImage")));
			this.m_pnlTarTolBrightness.BackGroundImageSelected = null;
			this.m_pnlTarTolBrightness.BackGroundImageUnSelected = null;
			this.m_pnlTarTolBrightness.BorderColorTarget = System.Drawing.Color.FromArgb(((System.Byte)(105)), ((System.Byte)(185)), ((System.Byte)(40)));
			this.m_pnlTarTolBrightness.ControlToleranceEditable = true;
			this.m_pnlTarTolBrightness.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_pnlTarTolBrightness.Dock")));
			this.m_pnlTarTolBrightness.Enabled = ((bool)(resources.GetObject("m_pnlTarTolBrightness.Enabled")));
			this.m_pnlTarTolBrightness.Font = ((System.Drawing.Font)(resources.GetObject("m_pnlTarTolBrightness.Font")));
			this.m_pnlTarTolBrightness.ForeColor = System.Drawing.Color.Black;
			this.m_pnlTarTolBrightness.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_pnlTarTolBrightness.ImeMode")));
			this.m_pnlTarTolBrightness.Location = ((System.Drawing.Point)(resources.GetObject("m_pnlTarTolBrightness.Location")));
			this.m_pnlTarTolBrightness.Name = "m_pnlTarTolBrightness";
			this.m_pnlTarTolBrightness.PaintBorderActionTolerance = true;
			this.m_pnlTarTolBrightness.PaintBorderControlTolerance = true;
			this.m_pnlTarTolBrightness.PaintBorderTarget = true;
			this.m_pnlTarTolBrightness.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_pnlTarTolBrightness.RightToLeft")));
			this.m_pnlTarTolBrightness.Selected = false;
			this.m_pnlTarTolBrightness.Size = ((System.Drawing.Size)(resources.GetObject("m_pnlTarTolBrightness.Size")));
			this.m_pnlTarTolBrightness.TabIndex = ((int)(resources.GetObject("m_pnlTarTolBrightness.TabIndex")));
			this.m_pnlTarTolBrightness.Visible = ((bool)(resources.GetObject("m_pnlTarTolBrightness.Visible")));
			// 
			// m_lblBrightness
			// 
			this.m_lblBrightness.AccessibleDescription = resources.GetString("m_lblBrightness.AccessibleDescription");
			this.m_lblBrightness.AccessibleName = resources.GetString("m_lblBrightness.AccessibleName");
			this.m_lblBrightness.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_lblBrightness.Anchor")));
			this.m_lblBrightness.AutoSize = ((bool)(resources.GetObject("m_lblBrightness.AutoSize")));
			this.m_lblBrightness.BackColor = System.Drawing.Color.Transparent;
			this.m_lblBrightness.BorderColor = System.Drawing.Color.Red;
			this.m_lblBrightness.CausesValidation = false;
			this.m_lblBrightness.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_lblBrightness.Dock")));
			this.m_lblBrightness.Enabled = ((bool)(resources.GetObject("m_lblBrightness.Enabled")));
			this.m_lblBrightness.Font = ((System.Drawing.Font)(resources.GetObject("m_lblBrightness.Font")));
			this.m_lblBrightness.ForeColor = System.Drawing.Color.Black;
			this.m_lblBrightness.Image = ((System.Drawing.Image)(resources.GetObject("m_lblBrightness.Image")));
			this.m_lblBrightness.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_lblBrightness.ImageAlign")));
			this.m_lblBrightness.ImageIndex = ((int)(resources.GetObject("m_lblBrightness.ImageIndex")));
			this.m_lblBrightness.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_lblBrightness.ImeMode")));
			this.m_lblBrightness.Location = ((System.Drawing.Point)(resources.GetObject("m_lblBrightness.Location")));
			this.m_lblBrightness.Name = "m_lblBrightness";
			this.m_lblBrightness.PaintBorder = false;
			this.m_lblBrightness.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_lblBrightness.RightToLeft")));
			this.m_lblBrightness.Size = ((System.Drawing.Size)(resources.GetObject("m_lblBrightness.Size")));
			this.m_lblBrightness.TabIndex = ((int)(resources.GetObject("m_lblBrightness.TabIndex")));
			this.m_lblBrightness.Text = resources.GetString("m_lblBrightness.Text");
			this.m_lblBrightness.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_lblBrightness.TextAlign")));
			this.m_lblBrightness.Visible = ((bool)(resources.GetObject("m_lblBrightness.Visible")));
			this.m_lblBrightness.AlraLioFontSize = ((AlraLio.UI.EFontSize)(6));
			this.m_lblBrightness.AlraLioFontType = ((AlraLio.UI.EFontType)(0));
			// 
			// m_lblDensity
			// 
			this.m_lblDensity.AccessibleDescription = resources.GetString("m_lblDensity.AccessibleDescription");
			this.m_lblDensity.AccessibleName = resources.GetString("m_lblDensity.AccessibleName");
			this.m_lblDensity.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_lblDensity.Anchor")));
			this.m_lblDensity.AutoSize = ((bool)(resources.GetObject("m_lblDensity.AutoSize")));
			this.m_lblDensity.BackColor = System.Drawing.Color.Transparent;
			this.m_lblDensity.BorderColor = System.Drawing.Color.Red;
			this.m_lblDensity.CausesValidation = false;
			this.m_lblDensity.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_lblDensity.Dock")));
			this.m_lblDensity.Enabled = ((bool)(resources.GetObject("m_lblDensity.Enabled")));
			this.m_lblDensity.Font = ((System.Drawing.Font)(resources.GetObject("m_lblDensity.Font")));
			this.m_lblDensity.ForeColor = System.Drawing.Color.Black;
			this.m_lblDensity.Image = ((System.Drawing.Image)(resources.GetObject("m_lblDensity.Image")));
			this.m_lblDensity.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_lblDensity.ImageAlign")));
			this.m_lblDensity.ImageIndex = ((int)(resources.GetObject("m_lblDensity.ImageIndex")));
			this.m_lblDensity.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_lblDensity.ImeMode")));
			this.m_lblDensity.Location = ((System.Drawing.Point)(resources.GetObject("m_lblDensity.Location")));
			this.m_lblDensity.Name = "m_lblDensity";
			this.m_lblDensity.PaintBorder = false;
			this.m_lblDensity.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_lblDensity.RightToLeft")));
			this.m_lblDensity.Size = ((System.Drawing.Size)(resources.GetObject("m_lblDensity.Size")));
			this.m_lblDensity.TabIndex = ((int)(resources.GetObject("m_lblDensity.TabIndex")));
			this.m_lblDensity.Text = resources.GetString("m_lblDensity.Text");
			this.m_lblDensity.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_lblDensity.TextAlign")));
			this.m_lblDensity.Visible = ((bool)(resources.GetObject("m_lblDensity.Visible")));
			this.m_lblDensity.AlraLioFontSize = ((AlraLio.UI.EFontSize)(6));
			this.m_lblDensity.AlraLioFontType = ((AlraLio.UI.EFontType)(0));
			// 
			// m_lblColor
			// 
			this.m_lblColor.AccessibleDescription = resources.GetString("m_lblColor.AccessibleDescription");
			this.m_lblColor.AccessibleName = resources.GetString("m_lblColor.AccessibleName");
			this.m_lblColor.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_lblColor.Anchor")));
			this.m_lblColor.AutoSize = ((bool)(resources.GetObject("m_lblColor.AutoSize")));
			this.m_lblColor.BackColor = System.Drawing.Color.Transparent;
			this.m_lblColor.BorderColor = System.Drawing.Color.Red;
			this.m_lblColor.CausesValidation = false;
			this.m_lblColor.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_lblColor.Dock")));
			this.m_lblColor.Enabled = ((bool)(resources.GetObject("m_lblColor.Enabled")));
			this.m_lblColor.Font = ((System.Drawing.Font)(resources.GetObject("m_lblColor.Font")));
			this.m_lblColor.ForeColor = System.Drawing.Color.Black;
			this.m_lblColor.Image = ((System.Drawing.Image)(resources.GetObject("m_lblColor.Image")));
			this.m_lblColor.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_lblColor.ImageAlign")));
			this.m_lblColor.ImageIndex = ((int)(resources.GetObject("m_lblColor.ImageIndex")));
			this.m_lblColor.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_lblColor.ImeMode")));
			this.m_lblColor.Location = ((System.Drawing.Point)(resources.GetObject("m_lblColor.Location")));
			this.m_lblColor.Name = "m_lblColor";
			this.m_lblColor.PaintBorder = false;
			this.m_lblColor.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_lblColor.RightToLeft")));
			this.m_lblColor.Size = ((System.Drawing.Size)(resources.GetObject("m_lblColor.Size")));
			this.m_lblColor.TabIndex = ((int)(resources.GetObject("m_lblColor.TabIndex")));
			this.m_lblColor.Text = resources.GetString("m_lblColor.Text");
			this.m_lblColor.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_lblColor.TextAlign")));
			this.m_lblColor.Visible = ((bool)(resources.GetObject("m_lblColor.Visible")));
			this.m_lblColor.AlraLioFontSize = ((AlraLio.UI.EFontSize)(6));
			this.m_lblColor.AlraLioFontType = ((AlraLio.UI.EFontType)(0));
			// 
			// m_lblInkName
			// 
			this.m_lblInkName.AccessibleDescription = resources.GetString("m_lblInkName.AccessibleDescription");
			this.m_lblInkName.AccessibleName = resources.GetString("m_lblInkName.AccessibleName");
			this.m_lblInkName.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_lblInkName.Anchor")));
			this.m_lblInkName.AutoSize = ((bool)(resources.GetObject("m_lblInkName.AutoSize")));
			this.m_lblInkName.BackColor = System.Drawing.Color.Transparent;
			this.m_lblInkName.BorderColor = System.Drawing.Color.Red;
			this.m_lblInkName.CausesValidation = false;
			this.m_lblInkName.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_lblInkName.Dock")));
			this.m_lblInkName.Enabled = ((bool)(resources.GetObject("m_lblInkName.Enabled")));
			this.m_lblInkName.Font = ((System.Drawing.Font)(resources.GetObject("m_lblInkName.Font")));
			this.m_lblInkName.ForeColor = System.Drawing.Color.Black;
			this.m_lblInkName.Image = ((System.Drawing.Image)(resources.GetObject("m_lblInkName.Image")));
			this.m_lblInkName.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_lblInkName.ImageAlign")));
			this.m_lblInkName.ImageIndex = ((int)(resources.GetObject("m_lblInkName.ImageIndex")));
			this.m_lblInkName.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_lblInkName.ImeMode")));
			this.m_lblInkName.Location = ((System.Drawing.Point)(resources.GetObject("m_lblInkName.Location")));
			this.m_lblInkName.Name = "m_lblInkName";
			this.m_lblInkName.PaintBorder = false;
			this.m_lblInkName.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_lblInkName.RightToLeft")));
			this.m_lblInkName.Size = ((System.Drawing.Size)(resources.GetObject("m_lblInkName.Size")));
			this.m_lblInkName.TabIndex = ((int)(resources.GetObject("m_lblInkName.TabIndex")));
			this.m_lblInkName.Text = resources.GetString("m_lblInkName.Text");
			this.m_lblInkName.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_lblInkName.TextAlign")));
			this.m_lblInkName.Visible = ((bool)(resources.GetObject("m_lblInkName.Visible")));
			this.m_lblInkName.AlraLioFontSize = ((AlraLio.UI.EFontSize)(5));
			this.m_lblInkName.AlraLioFontType = ((AlraLio.UI.EFontType)(0));
			// 
			// m_lblPaper
			// 
			this.m_lblPaper.AccessibleDescription = resources.GetString("m_lblPaper.AccessibleDescription");
			this.m_lblPaper.AccessibleName = resources.GetString("m_lblPaper.AccessibleName");
			this.m_lblPaper.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_lblPaper.Anchor")));
			this.m_lblPaper.AutoSize = ((bool)(resources.GetObject("m_lblPaper.AutoSize")));
			this.m_lblPaper.BackColor = System.Drawing.Color.Transparent;
			this.m_lblPaper.BorderColor = System.Drawing.Color.Red;
			this.m_lblPaper.CausesValidation = false;
			this.m_lblPaper.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_lblPaper.Dock")));
			this.m_lblPaper.Enabled = ((bool)(resources.GetObject("m_lblPaper.Enabled")));
			this.m_lblPaper.Font = ((System.Drawing.Font)(resources.GetObject("m_lblPaper.Font")));
			this.m_lblPaper.ForeColor = System.Drawing.Color.Black;
			this.m_lblPaper.Image = ((System.Drawing.Image)(resources.GetObject("m_lblPaper.Image")));
			this.m_lblPaper.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_lblPaper.ImageAlign")));
			this.m_lblPaper.ImageIndex = ((int)(resources.GetObject("m_lblPaper.ImageIndex")));
			this.m_lblPaper.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_lblPaper.ImeMode")));
			this.m_lblPaper.Location = ((System.Drawing.Point)(resources.GetObject("m_lblPaper.Location")));
			this.m_lblPaper.Name = "m_lblPaper";
			this.m_lblPaper.PaintBorder = false;
			this.m_lblPaper.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_lblPaper.RightToLeft")));
			this.m_lblPaper.Size = ((System.Drawing.Size)(resources.GetObject("m_lblPaper.Size")));
			this.m_lblPaper.TabIndex = ((int)(resources.GetObject("m_lblPaper.TabIndex")));
			this.m_lblPaper.Text = resources.GetString("m_lblPaper.Text");
			this.m_lblPaper.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_lblPaper.TextAlign")));
			this.m_lblPaper.Visible = ((bool)(resources.GetObject("m_lblPaper.Visible")));
			this.m_lblPaper.AlraLioFontSize = ((AlraLio.UI.EFontSize)(9));
			this.m_lblPaper.AlraLioFontType = ((AlraLio.UI.EFontType)(0));
			// 
			// m_lblTargets
			// 
			this.m_lblTargets.AccessibleDescription = resources.GetString("m_lblTargets.AccessibleDescription");
			this.m_lblTargets.AccessibleName = resources.GetString("m_lblTargets.AccessibleName");
			this.m_lblTargets.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_lblTargets.Anchor")));
			this.m_lblTargets.AutoSize = ((bool)(resources.GetObject("m_lblTargets.AutoSize")));
			this.m_lblTargets.BackColor = System.Drawing.Color.Transparent;
			this.m_lblTargets.BorderColor = System.Drawing.Color.Red;
			this.m_lblTargets.CausesValidation = false;
			this.m_lblTargets.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_lblTargets.Dock")));
			this.m_lblTargets.Enabled = ((bool)(resources.GetObject("m_lblTargets.Enabled")));
			this.m_lblTargets.Font = ((System.Drawing.Font)(resources.GetObject("m_lblTargets.Font")));
			this.m_lblTargets.ForeColor = System.Drawing.Color.Black;
			this.m_lblTargets.Image = ((System.Drawing.Image)(resources.GetObject("m_lblTargets.Image")));
			this.m_lblTargets.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_lblTargets.ImageAlign")));
			this.m_lblTargets.ImageIndex = ((int)(resources.GetObject("m_lblTargets.ImageIndex")));
			this.m_lblTargets.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_lblTargets.ImeMode")));
			this.m_lblTargets.Location = ((System.Drawing.Point)(resources.GetObject("m_lblTargets.Location")));
			this.m_lblTargets.Name = "m_lblTargets";
			this.m_lblTargets.PaintBorder = false;
			this.m_lblTargets.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_lblTargets.RightToLeft")));
			this.m_lblTargets.Size = ((System.Drawing.Size)(resources.GetObject("m_lblTargets.Size")));
			this.m_lblTargets.TabIndex = ((int)(resources.GetObject("m_lblTargets.TabIndex")));
			this.m_lblTargets.Text = resources.GetString("m_lblTargets.Text");
			this.m_lblTargets.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_lblTargets.TextAlign")));
			this.m_lblTargets.Visible = ((bool)(resources.GetObject("m_lblTargets.Visible")));
			this.m_lblTargets.AlraLioFontSize = ((AlraLio.UI.EFontSize)(6));
			this.m_lblTargets.AlraLioFontType = ((AlraLio.UI.EFontType)(0));
			// 
			// m_pnlTarTolDeltaE
			// 
			this.m_pnlTarTolDeltaE.AccessibleDescription = resources.GetString("m_pnlTarTolDeltaE.AccessibleDescription");
			this.m_pnlTarTolDeltaE.AccessibleName = resources.GetString("m_pnlTarTolDeltaE.AccessibleName");
			this.m_pnlTarTolDeltaE.ActionToleranceEditable = true;
			this.m_pnlTarTolDeltaE.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_pnlTarTolDeltaE.Anchor")));
			this.m_pnlTarTolDeltaE.AutoScroll = ((bool)(resources.GetObject("m_pnlTarTolDeltaE.AutoScroll")));
			this.m_pnlTarTolDeltaE.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("m_pnlTarTolDeltaE.AutoScrollMargin")));
			this.m_pnlTarTolDeltaE.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("m_pnlTarTolDeltaE.AutoScrollMinSize")));
			this.m_pnlTarTolDeltaE.BackColor = System.Drawing.Color.Transparent;
			this.m_pnlTarTolDeltaE.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_pnlTarTolDeltaE.BackgroundImage")));
			this.m_pnlTarTolDeltaE.BackGroundImageSelected = null;
			this.m_pnlTarTolDeltaE.BackGroundImageUnSelected = null;
			this.m_pnlTarTolDeltaE.BorderColorTarget = System.Drawing.Color.FromArgb(((System.Byte)(105)), ((System.Byte)(185)), ((System.Byte)(40)));
			this.m_pnlTarTolDeltaE.ControlToleranceEditable = true;
			this.m_pnlTarTolDeltaE.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_pnlTarTolDeltaE.Dock")));
			this.m_pnlTarTolDeltaE.Enabled = ((bool)(resources.GetObject("m_pnlTarTolDeltaE.Enabled")));
			this.m_pnlTarTolDeltaE.Font = ((System.Drawing.Font)(resources.GetObject("m_pnlTarTolDeltaE.Font")));
			this.m_pnlTarTolDeltaE.ForeColor = System.Drawing.Color.Black;
			this.m_pnlTarTolDeltaE.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_pnlTarTolDeltaE.ImeMode")));
			this.m_pnlTarTolDeltaE.Location = ((System.Drawing.Point)(resources.GetObject("m_pnlTarTolDeltaE.Location")));
			this.m_pnlTarTolDeltaE.Name = "m_pnlTarTolDeltaE";
			this.m_pnlTarTolDeltaE.PaintBorderActionTolerance = true;
			this.m_pnlTarTolDeltaE.PaintBorderControlTolerance = true;
			this.m_pnlTarTolDeltaE.PaintBorderTarget = true;
			this.m_pnlTarTolDeltaE.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_pnlTarTolDeltaE.RightToLeft")));
			this.m_pnlTarTolDeltaE.Selected = false;
			this.m_pnlTarTolDeltaE.Size = ((System.Drawing.Size)(resources.GetObject("m_pnlTarTolDeltaE.Size")));
			this.m_pnlTarTolDeltaE.TabIndex = ((int)(resources.GetObject("m_pnlTarTolDeltaE.TabIndex")));
			this.m_pnlTarTolDeltaE.Visible = ((bool)(resources.GetObject("m_pnlTarTolDeltaE.Visible")));
			// 
			// m_lblDeltaE
			// 
			this.m_lblDeltaE.AccessibleDescription = resources.GetString("m_lblDeltaE.AccessibleDescription");
			this.m_lblDeltaE.AccessibleName = resources.GetString("m_lblDeltaE.AccessibleName");
			this.m_lblDeltaE.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_lblDeltaE.Anchor")));
			this.m_lblDeltaE.AutoSize = ((bool)(resources.GetObject("m_lblDeltaE.AutoSize")));
			this.m_lblDeltaE.BackColor = System.Drawing.Color.Transparent;
			this.m_lblDeltaE.BorderColor = System.Drawing.Color.Red;
			this.m_lblDeltaE.CausesValidation = false;
			this.m_lblDeltaE.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_lblDeltaE.Dock")));
			this.m_lblDeltaE.Enabled = ((bool)(resources.GetObject("m_lblDeltaE.Enabled")));
			this.m_lblDeltaE.Font = ((System.Drawing.Font)(resources.GetObject("m_lblDeltaE.Font")));
			this.m_lblDeltaE.ForeColor = System.Drawing.Color.Black;
			this.m_lblDeltaE.Image = ((System.Drawing.Image)(resources.GetObject("m_lblDeltaE.Image")));
			this.m_lblDeltaE.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_lblDeltaE.ImageAlign")));
			this.m_lblDeltaE.ImageIndex = ((int)(resources.GetObject("m_lblDeltaE.ImageIndex")));
			this.m_lblDeltaE.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_lblDeltaE.ImeMode")));
			this.m_lblDeltaE.Location = ((System.Drawing.Point)(resources.GetObject("m_lblDeltaE.Location")));
			this.m_lblDeltaE.Name = "m_lblDeltaE";
			this.m_lblDeltaE.PaintBorder = false;
			this.m_lblDeltaE.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_lblDeltaE.RightToLeft")));
			this.m_lblDeltaE.Size = ((System.Drawing.Size)(resources.GetObject("m_lblDeltaE.Size")));
			this.m_lblDeltaE.TabIndex = ((int)(resources.GetObject("m_lblDeltaE.TabIndex")));
			this.m_lblDeltaE.Text = resources.GetString("m_lblDeltaE.Text");
			this.m_lblDeltaE.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_lblDeltaE.TextAlign")));
			this.m_lblDeltaE.Visible = ((bool)(resources.GetObject("m_lblDeltaE.Visible")));
			this.m_lblDeltaE.AlraLioFontSize = ((AlraLio.UI.EFontSize)(6));
			this.m_lblDeltaE.AlraLioFontType = ((AlraLio.UI.EFontType)(0));
			// 
			// PnlTargetPaper
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.m_lblDeltaE);
			this.Controls.Add(this.m_pnlTarTolLAB);
			this.Controls.Add(this.m_pnlTarTolDeltaE);
			this.Controls.Add(this.m_lblTolerances);
			this.Controls.Add(this.m_pnlFilterSelector);
			this.Controls.Add(this.m_InkWell);
			this.Controls.Add(this.m_pnlTarTolDensity);
			this.Controls.Add(this.m_pnlTarTolBrightness);
			this.Controls.Add(this.m_lblBrightness);
			this.Controls.Add(this.m_lblDensity);
			this.Controls.Add(this.m_lblColor);
			this.Controls.Add(this.m_lblInkName);
			this.Controls.Add(this.m_lblPaper);
			this.Controls.Add(this.m_lblTargets);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "PnlTargetPaper";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.ResumeLayout(false);
		}

		#endregion
	}
}
